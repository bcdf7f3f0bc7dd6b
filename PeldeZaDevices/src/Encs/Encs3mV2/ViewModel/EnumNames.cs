using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// The polled-device types under the name some checks use.
    /// </summary>
    public static class DevicesTypeEnum
    {
        public const TypePollingDeviceEnum Iec101Slave = TypePollingDeviceEnum.Iec101CtrlSLave;
    }

    /// <summary>
    /// What a summation TS computes: a logical function (0) or a delay (1).
    /// </summary>
    public enum SumInternalDeviceParameterAddressTypes
    {
        Logical = 0,
        Timer = 1
    }

    /// <summary>
    /// Logical functions of a summation TS that the code names (5 pairs two inputs into a double
    /// TS).
    /// </summary>
    public enum SumInternalParameterAddressTsLogicalTypeEnum
    {
        DoubleTs = 5
    }
}

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// The functional constraints as a list, each with the constraint as EnumIndex and its name.
    /// </summary>
    public static class FunctionalConstrain
    {
        public static List<EnumDescriptor> ListFunctionalConstrain
        {
            get
            {
                return Enum.GetValues(typeof(TypeFunctionalConstrain)).Cast<TypeFunctionalConstrain>()
                    .Select(fc => new EnumDescriptor((byte)fc, (int)fc, (byte)fc, fc.ToString(), fc.ToString()))
                    .ToList();
            }
        }
    }

    /// <summary>
    /// Node kinds of the model tree under the name the parser uses.
    /// </summary>
    public static class Iec61850ModelNodes
    {
        public const TypeNode LogicalDevice = TypeNode.LogicalDevice;
    }

    /// <summary>
    /// A mapping node without a data type of its own (a plain attribute).
    /// </summary>
    public static class MappingNodeTypeEnum
    {
        public const MappingDataTypeEnum Atribute = MappingDataTypeEnum.None;
    }

    /// <summary>
    /// Node kinds under the short name the view models use; the root of a tree is its logical
    /// device.
    /// </summary>
    public static class eNode
    {
        public const TypeNode Root = TypeNode.LogicalDevice;
        public const TypeNode LogicalDevice = TypeNode.LogicalDevice;
        public const TypeNode LogicalNode = TypeNode.LogicalNode;
        public const TypeNode Iec61850DataObject = TypeNode.Iec61850DataObject;
        public const TypeNode Iec61850DataAttribute = TypeNode.Iec61850DataAttribute;
    }
}

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;

    /// <summary>
    /// Node kinds of the stored model under the name the parser uses.
    /// </summary>
    public static class TIec61850ModelCDC_NodeType
    {
        public const TIec61850ModelCDC_NodeTypeEnum DataObject = TIec61850ModelCDC_NodeTypeEnum.DO;
        public const TIec61850ModelCDC_NodeTypeEnum DataAttribute = TIec61850ModelCDC_NodeTypeEnum.DA;
    }

    /// <summary>
    /// Logical node types of the stored model (the view model's codes).
    /// </summary>
    public static class Encs3mV2ModelCDC_LnType
    {
        public const LogicalNodeType LLN0 = LogicalNodeType.LLN0;
        public const LogicalNodeType GGIO = LogicalNodeType.GGIO;
        public const LogicalNodeType CSWI = LogicalNodeType.CSWI;
    }

    /// <summary>
    /// The first edition of the standard under the names the model code compares with.
    /// </summary>
    public static class IEC61850_STANDART_EDITION_ENUM
    {
        public const Iec61850EditionEnum FIRST_EDITION = Iec61850EditionEnum.Edition_1;
    }

    public static class TKindStandart
    {
        public const Iec61850EditionEnum Edition_1_0 = Iec61850EditionEnum.Edition_1;
    }

    public static class en_Iec61850StandartEdition
    {
        public const Iec61850EditionEnum EDITION_1 = Iec61850EditionEnum.Edition_1;
    }

    public static class TIec61850Edition
    {
        public const Iec61850EditionEnum EDITION_1 = Iec61850EditionEnum.Edition_1;
    }

    public static class TIec61850ModelSupported_IEC_61850_Edition_Enum
    {
        public const Iec61850EditionEnum a2003_version1 = Iec61850EditionEnum.Edition_1;
    }

    public static class E61850EditionEnum
    {
        public const Iec61850EditionEnum Ed1 = Iec61850EditionEnum.Edition_1;
    }

    public static class TIec61850ModelCDC_Edition
    {
        public const Iec61850EditionEnum Ed1 = Iec61850EditionEnum.Edition_1;
    }

    public static class TEdition
    {
        public const Iec61850EditionEnum _2003 = Iec61850EditionEnum.Edition_1;
    }

    public static class IEDEdition
    {
        public const Iec61850EditionEnum ED1_0 = Iec61850EditionEnum.Edition_1;
    }
}

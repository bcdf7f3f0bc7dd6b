using System;
using System.Collections.Generic;
using System.Linq;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Data attribute of basic type BOOLEAN; its values are those of DA_BOOLEAN_Value_Enum.
    /// </summary>
    public class DA_BOOLEAN : Iec61850DataAttribute
    {
        public override tBasicTypeEnum bType => tBasicTypeEnum.BOOLEAN;

        public override MappingDataTypeEnum DataType => MappingDataTypeEnum.BOOLEAN;

        public DA_BOOLEAN(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public DA_BOOLEAN(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            ListValues = Enum.GetValues(typeof(DA_BOOLEAN_Value_Enum)).Cast<DA_BOOLEAN_Value_Enum>()
                .Select(v => new EnumDescriptor((byte)v, (int)v, (byte)v, v.ToString(), v.ToString())).ToList();
        }
    }
}

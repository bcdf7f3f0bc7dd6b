/*
 * Describes an IEC 61850 data model in a form DataContractSerializer can write and read. A
 * settings model holds a byte heap and a list of logical devices, and each logical device holds a
 * name and a list of logical-node objects. Logical nodes derive from the data-object node class,
 * which fixes the node kind to DO. Each logical node keeps a reference to the device model it was
 * created with, and that reference is not serialized. The KnownType lists on the two node classes
 * name the concrete settings types the serializer accepts polymorphically in this tree.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    // KnownType makes each listed type acceptable to DataContractSerializer wherever this class is
    // the declared type, both when writing and when reading. An instance of a type that is not
    // listed makes serialization fail with a SerializationException, so any new settings type used
    // in this position needs an entry here.
    [DataContract]
    [KnownType(typeof(TIec61850ModelCDC_ASG_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_CSG_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_CURVE_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_APC_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_BAC_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_BSC_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_DPC_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_ENC_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_INC_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_ISC_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_SPC_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_CSD_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_VSD_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_DPL_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_LPL_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_CMV_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_DEL_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_HDEL_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_HMV_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_HWYE_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_MV_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_SAV_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_SEQ_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_WYE_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_ACD_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_ACT_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_BCR_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_DPS_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_ENS_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_HST_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_INS_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_SEC_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_SPS_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_VSS_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_CUG_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_ENG_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_ING_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_ORG_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_SPG_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_TSG_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_VSG_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_AnalogueValue_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_CalendarTime_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_Cell_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_Originator_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_Point_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_PulseConfig_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_RangeConfig_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_ScaledValueConfig_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_Unit_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_ValWithTrans_Settings))]
    [KnownType(typeof(TIec61850ModelCDC_Vector_Settings))]
    [KnownType(typeof(TIec61850ModelLN_Common_Settings))]
    public class TIec61850ModelCDC_NodeDO : TIec61850ModelCDC_Node
    {
        // Always returns DO. TIec61850ModelCDC_NodeLN inherits it without an override, so
        // logical-node objects report DO as well.
        [DataMember]
        public override TIec61850ModelCDC_NodeTypeEnum Type
        {
            get
            {
                return TIec61850ModelCDC_NodeTypeEnum.DO;
            }
        }
    }


    [DataContract]
    [KnownType(typeof(TIec61850ModelLN_Common_Settings))]
    [KnownType(typeof(TIec61850ModelLN_CILO_Settings))]
    [KnownType(typeof(TIec61850ModelLN_CSWI_Settings))]
    [KnownType(typeof(TIec61850ModelLN_GGIO_Settings))]
    [KnownType(typeof(TIec61850ModelLN_LLN0_Settings))]
    [KnownType(typeof(TIec61850ModelLN_LPHD_Settings))]
    [KnownType(typeof(TIec61850ModelLN_MMTR_Settings))]
    [KnownType(typeof(TIec61850ModelLN_MMXN_Settings))]
    [KnownType(typeof(TIec61850ModelLN_MMXU_Settings))]
    [KnownType(typeof(TIec61850ModelLN_MSQI_Settings))]
    [KnownType(typeof(TIec61850ModelLN_PTOC_Settings))]
    [KnownType(typeof(TIec61850ModelLN_PTRC_Settings))]
    [KnownType(typeof(TIec61850ModelLN_RBRF_Settings))]
    [KnownType(typeof(TIec61850ModelLN_TCTR_Settings))]
    [KnownType(typeof(TIec61850ModelLN_TVTR_Settings))]
    [KnownType(typeof(TIec61850ModelLN_XCBR_Settings))]
    [KnownType(typeof(TIec61850ModelLN_XSWI_Settings))]
    [KnownType(typeof(TIec61850ModelLN_ZAXN_Settings))]
    [KnownType(typeof(TIec61850ModelLN_ZBAT_Settings))]
    public class TIec61850ModelCDC_NodeLN : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Not a data member, so it is neither written nor restored. DataContractSerializer creates
        /// objects without calling a constructor, which leaves this null on deserialized nodes
        /// until a subclass assigns it.
        /// </summary>
        protected Encs3mV2Model _model
        {
            get;
            set;
        }

        /// <summary>
        /// Read from the device version in _model.deviceInfo each time and not cached, so it
        /// follows later version changes. It needs both _model and deviceInfo to be set.
        /// </summary>
        protected bool IsSupportCorporateProfile
        {
            get
            {
                return Encs3mV2Features.Iec61850_CorporateProfile_IsSupport(_model.deviceInfo.version);
            }
        }

        [DataMember]
        public TIec61850ModelLN_Common_Settings Common { get; set; }

        [DataMember]
        public byte LN_Type { get; set; }

        [DataMember]
        public byte LN_Index { get; set; }

        [DataMember]
        public string Prefix { get; set; }

        /// <summary>
        /// The only constructor, so code that builds nodes directly has to pass the device model
        /// that IsSupportCorporateProfile reads.
        /// </summary>
        public TIec61850ModelCDC_NodeLN(Encs3mV2Model model)
        {
            _model = model;
        }
    }


    /// <summary>
    /// A named logical device and its logical nodes.
    /// </summary>
    [DataContract]
    public class TIec61850Model_LogicalDevice
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<TIec61850ModelCDC_NodeLN> ListLn { get; set; }
    }


    /// <summary>
    /// Root of the serialized model. ModelHeap is kept as a plain byte list beside the logical
    /// devices, and this class has no link between the two.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsModel
    {
        [DataMember]
        public List<byte> ModelHeap { get; set; }

        [DataMember]
        public List<TIec61850Model_LogicalDevice> Ld_Settings { get; set; }
    }
}

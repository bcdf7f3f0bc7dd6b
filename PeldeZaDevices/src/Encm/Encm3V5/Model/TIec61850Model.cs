/*
 * Defines the data-contract shape of an IEC 61850 data model as kept in device settings.
 * TIec61850SettingsModel holds a byte heap and a list of logical devices, and each logical device
 * holds a list of TIec61850ModelCDC_NodeLN entries. NodeLN derives from NodeDO, which derives from
 * TIec61850ModelCDC_Node. The KnownType lists tell DataContractSerializer which concrete settings
 * classes may appear where a base type is declared. A NodeLN is built around an Encm3V5Model,
 * which it keeps outside the serialized data and uses to check features against the device
 * version.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    // A derived class must be listed here to be accepted where one of its base types is declared;
    // the serializer throws on a derived instance it does not know.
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
        // Because this is a data member, the node kind is written with the data; the getter
        // returns DO on every read and depends on no state.
        [DataMember]
        public override TIec61850ModelCDC_NodeTypeEnum Type
        {
            get
            {
                return TIec61850ModelCDC_NodeTypeEnum.DO;
            }
        }
    }

    /// <summary>
    /// Adds the logical-node settings classes to the known types. Type is inherited from NodeDO and
    /// not overridden, so an LN node also reports DO.
    /// </summary>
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
        /// Not a data member, so it is not written out. Only the constructor sets it, and
        /// DataContractSerializer does not run constructors when it reads objects back.
        /// </summary>
        protected Encm3V5Model _model { get; set; }

        /// <summary>
        /// Recomputed on every read from _model.deviceInfo.version, so it follows later changes to
        /// the model. _model and its deviceInfo must be non-null when it is read.
        /// </summary>
        protected bool IsSupportCorporateProfile => Encm3V5Features.Iec61850_CorporateProfile_IsSupport(_model.deviceInfo.version);

        [DataMember]
        public TIec61850ModelLN_Common_Settings Common { get; set; }
        /// <summary>
        /// LN_Type and LN_Index are single bytes, so their values range from 0 to 255.
        /// </summary>
        [DataMember]
        public byte LN_Type { get; set; }
        [DataMember]
        public byte LN_Index { get; set; }
        [DataMember]
        public string Prefix { get; set; }

        /// <summary>
        /// Only the model is stored. Common and Prefix start as null, and the byte fields start at
        /// 0.
        /// </summary>
        public TIec61850ModelCDC_NodeLN(Encm3V5Model model)
        {
            _model = model;
        }
    }

    [DataContract]
    public class TIec61850Model_LogicalDevice
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Has no initializer, so it is null on a new instance until it is assigned.
        /// </summary>
        [DataMember]
        public List<TIec61850ModelCDC_NodeLN> ListLn { get; set; }
    }

    [DataContract]
    public class TIec61850SettingsModel
    {
        /// <summary>
        /// Raw bytes kept next to the structured logical-device list; nothing in this class derives
        /// one from the other.
        /// </summary>
        [DataMember]
        public List<byte> ModelHeap { get; set; }
        [DataMember]
        public List<TIec61850Model_LogicalDevice> Ld_Settings { get; set; }
    }
}

/*
 * Data object layer of the model tree: a TIec61850ModelCDC_Node whose Type always reads DO, with
 * no members of its own. Its long KnownType list names the CDC settings classes and the common
 * logical-node settings class. This lets the data contract serializer resolve those concrete
 * objects when they sit in the base-typed Nodes list of a serialized tree. The logical-node class
 * derives from this one.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    // A new settings class that can be placed in Nodes must be listed here. Otherwise the data
    // contract serializer rejects it as an unexpected type when the tree is written or read.
    [System.Runtime.Serialization.DataContract]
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
        // Only the getter is overridden, so the setter comes from the base auto-property.
        // Assignments, including those made while deserializing, store into the base value, but
        // reading Type still returns DO.
        [System.Runtime.Serialization.DataMember]
        public override TIec61850ModelCDC_NodeTypeEnum Type
        {
            get { return TIec61850ModelCDC_NodeTypeEnum.DO; }
        }

        // The base constructor leaves Nodes and ParametersList empty and sets ParametersCount to
        // 1.
        public TIec61850ModelCDC_NodeDO() : base() { }
    }
}

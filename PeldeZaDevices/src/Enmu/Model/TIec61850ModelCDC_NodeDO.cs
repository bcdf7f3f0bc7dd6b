/*
 * Data-object node of the model tree whose Type reads DO. Its only additions are that override and
 * the KnownType list, which lets the serializer accept the listed CDC settings classes and the
 * Common settings class wherever a TIec61850ModelCDC_Node is expected.
 */
using Connection;
using EnsCommon;
using BrateDex;
using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
	// Each entry names a concrete subclass that the data contract serializer may meet in place of
	// a declared base type, such as an item of Nodes. A settings class that appears in such a tree
	// without an entry here makes deserializing a payload that contains it fail with an
	// unknown-type error.
	[DataContract]
	[KnownType( typeof( TIec61850ModelCDC_ASG_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_CURVE_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_APC_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_BSC_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_DPC_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_INC_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_ISC_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_SPC_Settings ) )]

	[KnownType( typeof( TIec61850ModelCDC_CSD_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_DPL_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_LPL_Settings ) )]

	[KnownType( typeof( TIec61850ModelCDC_CMV_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_DEL_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_HDEL_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_HMV_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_HWYE_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_MV_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_SAV_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_SEQ_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_WYE_Settings ) )]

	[KnownType( typeof( TIec61850ModelCDC_ACD_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_ACT_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_BCR_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_DPS_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_INS_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_SEC_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_SPS_Settings ) )]

	[KnownType( typeof( TIec61850ModelCDC_ING_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_SPG_Settings ) )]

	[KnownType( typeof( TIec61850ModelCDC_AnalogueValue_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_Point_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_PulseConfig_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_RangeConfig_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_ScaledValueConfig_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_Unit_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_ValWithTrans_Settings ) )]
	[KnownType( typeof( TIec61850ModelCDC_Vector_Settings ) )]

	[KnownType( typeof( TIec61850ModelLN_Common_Settings ) )]
	public class TIec61850ModelCDC_NodeDO : TIec61850ModelCDC_Node
	{
		// Assignments still reach the inherited base setter, but this getter ignores the stored
		// value, so instances of this class report DO.
		[DataMember]
		public override TIec61850ModelCDC_NodeTypeEnum Type { get => TIec61850ModelCDC_NodeTypeEnum.DO; }
	}
}

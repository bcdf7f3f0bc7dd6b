/*
 * Models an IEC 61850 GGIO logical node whose data object counts depend on the device version. For
 * each of seven families, the constructor asks EnmuConstants for a per-version count and appends
 * that many numbered nodes. Seven UInt32 properties are serialized alongside the nodes, but the
 * constructor never sets them.
 */
using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_GGIO_Settings : TIec61850ModelCDC_NodeLN
    {
        /// <summary>
        /// Like the six properties below it, this one is not assigned in the constructor, so a new
        /// instance holds 0 until something sets it.
        /// </summary>
        [DataMember]
        public UInt32 AnInParameters { get; set; }
        [DataMember]
        public UInt32 SPCSOParameters { get; set; }
        [DataMember]
        public UInt32 DPCSOParameters { get; set; }
        [DataMember]
        public UInt32 ISCSOParameters { get; set; }
        [DataMember]
        public UInt32 IntInParameters { get; set; }
        [DataMember]
        public UInt32 AlmParameters { get; set; }
        [DataMember]
        public UInt32 IndParameters { get; set; }

        public TIec61850ModelLN_GGIO_Settings( EnmuVersion version ) : base( version )
        {
            this.Common = new TIec61850ModelLN_Common_Settings() { Name = "Common" };
            // Each family shares one Name and is told apart by a 1-based Index. For example, a
            // count of 3 for this version adds AnIn with Index 1, 2 and 3, while a count of 0 adds
            // none. The count method is called again on every loop test.
            for ( int index = 0; index < EnmuConstants.IEC61850_MODEL_LN_GGIO_ANIN_MAX_COUNT( version ); index++ )
            {
                this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "AnIn", Index = index + 1 } );
            }
            // The families are appended one after another, so all AnIn nodes precede all SPCSO
            // nodes, and so on through the Ind nodes.
            for ( int index = 0; index < EnmuConstants.IEC61850_MODEL_LN_GGIO_SPCSO_MAX_COUNT( version ); index++ )
            {
                this.Nodes.Add( new TIec61850ModelCDC_SPC_Settings() { Name = "SPCSO", Index = index + 1 } );
            }
            for ( int index = 0; index < EnmuConstants.IEC61850_MODEL_LN_GGIO_DPCSO_MAX_COUNT( version ); index++ )
            {
                this.Nodes.Add( new TIec61850ModelCDC_DPC_Settings() { Name = "DPCSO", Index = index + 1 } );
            }
            for ( int index = 0; index < EnmuConstants.IEC61850_MODEL_LN_GGIO_ISCSO_MAX_COUNT( version ); index++ )
            {
                this.Nodes.Add( new TIec61850ModelCDC_INC_Settings() { Name = "ISCSO", Index = index + 1 } );
            }
            for ( int index = 0; index < EnmuConstants.IEC61850_MODEL_LN_GGIO_INTIN_MAX_COUNT( version ); index++ )
            {
                this.Nodes.Add( new TIec61850ModelCDC_INS_Settings() { Name = "IntIn", Index = index + 1 } );
            }
            for ( int index = 0; index < EnmuConstants.IEC61850_MODEL_LN_GGIO_ALM_MAX_COUNT( version ); index++ )
            {
                this.Nodes.Add( new TIec61850ModelCDC_SPS_Settings() { Name = "Alm", Index = index + 1 } );
            }
            for ( int index = 0; index < EnmuConstants.IEC61850_MODEL_LN_GGIO_IND_MAX_COUNT( version ); index++ )
            {
                this.Nodes.Add( new TIec61850ModelCDC_SPS_Settings() { Name = "Ind", Index = index + 1 } );
            }
        }
    }
}

/*
 * Models an IEC 61850 MSQI logical node. After the base takes version and Common is filled,
 * thirteen data objects from the SEQ, WYE, MV and DEL classes are appended.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_MSQI_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelLN_MSQI_Settings( EnmuVersion version ) : base( version )
        {
            this.Common = new TIec61850ModelLN_Common_Settings() { Name = "Common" };
            // The three SEQ objects come first. The Imb* entries mix WYE (ImbA, ImbV), DEL
            // (ImbPPV) and MV types, and the three MaxImb* entries at the end are all MV.
            this.Nodes.Add( new TIec61850ModelCDC_SEQ_Settings() { Name = "SeqA" } );
            this.Nodes.Add( new TIec61850ModelCDC_SEQ_Settings() { Name = "SeqV" } );
            this.Nodes.Add( new TIec61850ModelCDC_SEQ_Settings() { Name = "DQ0Seq" } );
            this.Nodes.Add( new TIec61850ModelCDC_WYE_Settings() { Name = "ImbA" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "ImbNgA" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "ImbNgV" } );
            this.Nodes.Add( new TIec61850ModelCDC_DEL_Settings() { Name = "ImbPPV" } );
            this.Nodes.Add( new TIec61850ModelCDC_WYE_Settings() { Name = "ImbV" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "ImbZroA" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "ImbZroV" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "MaxImbA" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "MaxImbPPV" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "MaxImbV" } );
        }
    }
}

/*
 * Models an IEC 61850 MMXU logical node. The constructor forwards version to the base, fills
 * Common and appends thirteen data objects in a fixed order: five MV, one DEL and seven WYE.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_MMXU_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelLN_MMXU_Settings( EnmuVersion version ) : base( version )
        {
            this.Common = new TIec61850ModelLN_Common_Settings() { Name = "Common" };
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "TotW" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "TotVAr" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "TotVA" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "TotPF" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "Hz" } );
            // The MV objects take the first five positions, PPV the sixth, and the WYE objects
            // from PhV to Z the remaining seven.
            this.Nodes.Add( new TIec61850ModelCDC_DEL_Settings() { Name = "PPV" } );
            this.Nodes.Add( new TIec61850ModelCDC_WYE_Settings() { Name = "PhV" } );
            this.Nodes.Add( new TIec61850ModelCDC_WYE_Settings() { Name = "A" } );
            this.Nodes.Add( new TIec61850ModelCDC_WYE_Settings() { Name = "W" } );
            this.Nodes.Add( new TIec61850ModelCDC_WYE_Settings() { Name = "VAr" } );
            this.Nodes.Add( new TIec61850ModelCDC_WYE_Settings() { Name = "VA" } );
            this.Nodes.Add( new TIec61850ModelCDC_WYE_Settings() { Name = "PF" } );
            this.Nodes.Add( new TIec61850ModelCDC_WYE_Settings() { Name = "Z" } );
        }
    }
}

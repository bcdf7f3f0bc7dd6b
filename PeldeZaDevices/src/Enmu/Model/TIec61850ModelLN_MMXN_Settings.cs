/*
 * Models an IEC 61850 MMXN logical node. The constructor forwards version to the base, assigns a
 * new Common block and appends eight measurement data objects in a fixed order.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelLN_MMXN_Settings : TIec61850ModelCDC_NodeLN
    {
        public TIec61850ModelLN_MMXN_Settings( EnmuVersion version ) : base( version )
        {
            this.Common = new TIec61850ModelLN_Common_Settings() { Name = "Common" };
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "Amp" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "Vol" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "Watt" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "VolAmpr" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "VolAmp" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "PwrFact" } );
            // Imp is the only CMV object. The other seven entries are MV objects, with Hz placed
            // last.
            this.Nodes.Add( new TIec61850ModelCDC_CMV_Settings() { Name = "Imp" } );
            this.Nodes.Add( new TIec61850ModelCDC_MV_Settings() { Name = "Hz" } );
        }
    }
}

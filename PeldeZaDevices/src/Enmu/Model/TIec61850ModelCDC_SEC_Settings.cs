/*
 * Creates an IEC 61850 SEC data object. Its constructor appends ten TIec61850ModelCDC_NodeDA
 * children to the inherited Nodes collection.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelCDC_SEC_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_SEC_Settings()
        {
            // Unlike the status classes in this group, it has no stVal, q or sub* entries. cnt,
            // sev, t, addr and addInfo come first, followed by the shared tail from d to dataNs.
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "cnt" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "sev" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "t" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "addr" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "addInfo" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "d" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "dU" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "cdcName" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "dataNs" } );
        }
    }
}

/*
 * Builds an IEC 61850 SPG data object by adding eight TIec61850ModelCDC_NodeDA children to the
 * inherited Nodes list when it is constructed.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelCDC_SPG_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_SPG_Settings()
        {
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "setVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "setVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "setVal" } );
            // The last five nodes are the same d, dU, cdcNs, cdcName, dataNs sequence used by the
            // other data object classes here.
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "d" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "dU" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "cdcName" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "dataNs" } );
        }
    }
}

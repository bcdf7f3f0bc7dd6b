/*
 * Sets up an IEC 61850 ING data object by adding eleven TIec61850ModelCDC_NodeDA children to the
 * inherited Nodes list, in the order written in the constructor.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelCDC_ING_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_ING_Settings()
        {
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "setVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "setVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "setVal" } );
            // minVal, maxVal and stepSize come before the tail d, dU, cdcNs, cdcName and dataNs.
            // That tail ends the list in every CDC settings constructor in this group.
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "minVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "maxVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "stepSize" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "d" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "dU" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "cdcName" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "dataNs" } );
        }
    }
}

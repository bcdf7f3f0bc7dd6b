/*
 * Describes an IEC 61850 DPS data object: each new instance appends twelve
 * TIec61850ModelCDC_NodeDA attribute nodes to the inherited Nodes collection.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelCDC_DPS_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_DPS_Settings()
        {
            // Nodes are appended in list order, so stVal comes first and dataNs last. The INS and
            // SPS classes use the same twelve names in the same order, so only the class type
            // tells these objects apart.
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "stVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "q" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "t" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "subEna" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "subVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "subQ" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "subID" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "d" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "dU" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "cdcName" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "dataNs" } );
        }
    }
}

/*
 * Describes an IEC 61850 INS data object: each new instance appends twelve leaf attribute nodes to
 * the inherited Nodes collection.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850ModelCDC_INS_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_INS_Settings()
        {
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "stVal" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "q" } );
            this.Nodes.Add( new TIec61850ModelCDC_NodeDA() { Name = "t" } );
            // The sub* group (subEna, subVal, subQ, subID) sits between t and d. This matches the
            // DPS and SPS layouts name for name and position for position.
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

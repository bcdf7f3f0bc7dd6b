/*
 * Builds a sequence object from three complete CMV subtrees named c1, c2 and c3, followed by seqT,
 * phsRef and the five trailing NodeDA entries.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Sequence
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_SEQ_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_SEQ_Settings()
        {
            // Each CMV constructor runs in full here, so one sequence instance carries three
            // separate twenty-two-child subtrees.
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "c1" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "c2" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "c3" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "seqT" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "phsRef" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
        }
    }
}

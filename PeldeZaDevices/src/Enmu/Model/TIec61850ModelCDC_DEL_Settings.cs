/*
 * Builds a delta phasor object from three complete CMV subtrees, one per phase pair, followed by
 * six NodeDA leaves, nine children in all.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Delta phasor measurements
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_DEL_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_DEL_Settings()
        {
            // Each CMV constructor adds twenty-two children of its own, so one DEL instance holds
            // at least 66 grandchildren, and none of them are shared with other instances.
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "phsAB" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "phsBC" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "phsCA" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "angRef" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
        }
    }
}

/*
 * Builds a wye object from six full CMV subtrees (phsA, phsB, phsC, neut, net and res) followed by
 * six NodeDA leaves, twelve children in all.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Wye
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_WYE_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_WYE_Settings()
        {
            // Every CMV adds twenty-two children of its own, so an instance holds at least 132
            // grandchildren. All of them are new objects, none shared with other instances.
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "phsA" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "phsB" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "phsC" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "neut" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "net" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "res" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "angRef" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
        }
    }
}

/*
 * Builds the attribute tree of a protection activation object by adding thirteen NodeDA children
 * to the inherited Nodes collection, with no nested structures; the [DataContract] mark lets
 * DataContractSerializer process the type, and the class declares no members of its own.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Protection activation information
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ACT_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Unlike the directional variant there are no dir* entries, and operTm sits between t and
        /// d. Every child is created here, so instances share no nodes.
        /// </summary>
        public TIec61850ModelCDC_ACT_Settings()
        {
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "general" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "phsA" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "phsB" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "phsC" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "neut" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "q" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "t" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "operTm" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
        }
    }
}

/*
 * Builds the fixed attribute tree of a directional protection activation object: the constructor
 * fills the inherited Nodes collection with seventeen plain NodeDA entries, one per attribute
 * name, and nothing else. Each instance creates its own child objects, so editing one instance's
 * children never affects another instance.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Directional protection activation information
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_ACD_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// The Add calls pair each part with its direction entry, for example phsA then dirPhsA,
        /// and the five entries d, dU, cdcNs, cdcName and dataNs come last.
        /// </summary>
        public TIec61850ModelCDC_ACD_Settings()
        {
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "general" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dirGeneral" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "phsA" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dirPhsA" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "phsB" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dirPhsB" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "phsC" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dirPhsC" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "neut" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dirNeut" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "q" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "t" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
        }
    }
}

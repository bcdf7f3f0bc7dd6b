/*
 * Builds a phase-to-phase harmonics object whose array size depends on the EnmuVersion passed in.
 * The constructor first adds q, t and three empty NodeDO containers. A loop then fills each
 * container with indexed vector entries, and fourteen further entries are appended at the end. The
 * loop finds the containers again by name with LINQ, so they must already be in Nodes when it
 * runs.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Harmonics or interharmonics for magnitude and angle from phasors
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_HDEL_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// version is used only to get the harmonic count for the loop below.
        /// </summary>
        public TIec61850ModelCDC_HDEL_Settings(EnmuVersion version)
        {
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "q" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "t" });
            Nodes.Add(new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsABHar"
            });
            Nodes.Add(new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsBCHar"
            });
            Nodes.Add(new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsCAHar"
            });
            // The limit call runs again at every loop check. If it returns 3, each container gets
            // children named "[0]", "[1]" and "[2]"; if it returns zero or less, the body never
            // runs and the containers stay empty.
            for (int i = 0; i < EnmuConstants.IEC61850_MODEL_CDC_HDEL_MAX_HARMONIC(version); i++)
            {
                // FirstOrDefault picks the first child named phsABHar. If no child has that name,
                // the ?. skips the Add without any error, so renaming a container above without
                // changing these strings leaves its array empty.
                Nodes.Where(n => n.Name == "phsABHar")
                    .FirstOrDefault()?.Nodes.Add(new TIec61850ModelCDC_Vector_Settings()
                    {
                        Name = $"[{i}]"
                    });
                Nodes.Where(n => n.Name == "phsBCHar")
                    .FirstOrDefault()?.Nodes.Add(new TIec61850ModelCDC_Vector_Settings()
                    {
                        Name = $"[{i}]"
                    });
                Nodes.Where(n => n.Name == "phsCAHar")
                    .FirstOrDefault()?.Nodes.Add(new TIec61850ModelCDC_Vector_Settings()
                    {
                        Name = $"[{i}]"
                    });
            }
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "numHar" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "numCyc" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "evalTm" });
            Nodes.Add(new TIec61850ModelCDC_Unit_Settings() { Name = "units" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "angRef" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "smpRate" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "frequency" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "hvRef" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "rmsCyc" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
        }
    }
}

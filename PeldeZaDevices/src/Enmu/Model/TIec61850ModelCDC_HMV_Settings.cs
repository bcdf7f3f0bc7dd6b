/*
 * Builds a harmonics object with one harmonic array whose length depends on the EnmuVersion given.
 * The constructor adds q, t and an empty har container, fills har in a loop, then appends thirteen
 * further entries after it.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Harmonics or interharmonics
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_HMV_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_HMV_Settings(EnmuVersion version)
        {
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "q" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "t" });
            Nodes.Add(new TIec61850ModelCDC_NodeDO()
            {
                Name = "har"
            });
            // The bound comes from EnmuConstants.IEC61850_MODEL_CDC_HMV_MAX_HARMONIC and is
            // evaluated again at each check. A result of 2 gives har the children "[0]" and "[1]";
            // zero or less leaves it empty.
            for (int i = 0; i < EnmuConstants.IEC61850_MODEL_CDC_HMV_MAX_HARMONIC(version); i++)
            {
                // The container is looked up by name on each iteration. If this name did not match
                // the one added above, the ?. would skip every Add with no error.
                Nodes.Where(n => n.Name == "har")
                    .FirstOrDefault()?.Nodes.Add(new TIec61850ModelCDC_Vector_Settings()
                    {
                        Name = $"[{i}]"
                    });
            }
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "numHar" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "numCyc" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "evalTm" });
            Nodes.Add(new TIec61850ModelCDC_Unit_Settings() { Name = "units" });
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

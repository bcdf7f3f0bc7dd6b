/*
 * Builds a wye harmonics object sized by the EnmuVersion passed in. After q and t, the constructor
 * adds six empty NodeDO containers, phsAHar through resHar. A loop then gives every container the
 * same number of indexed vector children, and fourteen further entries are appended after the
 * loop. The containers are found by name during the loop, so they must be added before it.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Harmonics or interharmonics for wye connected systems
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_HWYE_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// version is used only to get the harmonic count for the loop below.
        /// </summary>
        public TIec61850ModelCDC_HWYE_Settings(EnmuVersion version)
        {
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "q" });
            Nodes.Add(new TIec61850ModelCDC_CMV_Settings() { Name = "t" });
            Nodes.Add(new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsAHar"
            });
            Nodes.Add(new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsBHar"
            });
            Nodes.Add(new TIec61850ModelCDC_NodeDO()
            {
                Name = "phsCHar"
            });
            Nodes.Add(new TIec61850ModelCDC_NodeDO()
            {
                Name = "neutHar"
            });
            Nodes.Add(new TIec61850ModelCDC_NodeDO()
            {
                Name = "netHar"
            });
            Nodes.Add(new TIec61850ModelCDC_NodeDO()
            {
                Name = "resHar"
            });
            // The count comes from EnmuConstants.IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC and is read
            // again at each loop check. With a count of N, each of the six containers ends with
            // children "[0]" to "[N-1]", 6N vector nodes in total; for example, N = 4 gives 24. A
            // count of zero or less leaves all six empty.
            for (int i = 0; i < EnmuConstants.IEC61850_MODEL_CDC_HWYE_MAX_HARMONIC(version); i++)
            {
                // Each Add first scans Nodes for its container by name, so every index costs six
                // lookups. A name that matches no container makes the ?. skip that Add silently.
                Nodes.Where(n => n.Name == "phsAHar")
                    .FirstOrDefault()?.Nodes.Add(new TIec61850ModelCDC_Vector_Settings()
                    {
                        Name = $"[{i}]"
                    });
                Nodes.Where(n => n.Name == "phsBHar")
                    .FirstOrDefault()?.Nodes.Add(new TIec61850ModelCDC_Vector_Settings()
                    {
                        Name = $"[{i}]"
                    });
                Nodes.Where(n => n.Name == "phsCHar")
                    .FirstOrDefault()?.Nodes.Add(new TIec61850ModelCDC_Vector_Settings()
                    {
                        Name = $"[{i}]"
                    });
                Nodes.Where(n => n.Name == "neutHar")
                    .FirstOrDefault()?.Nodes.Add(new TIec61850ModelCDC_Vector_Settings()
                    {
                        Name = $"[{i}]"
                    });
                Nodes.Where(n => n.Name == "netHar")
                    .FirstOrDefault()?.Nodes.Add(new TIec61850ModelCDC_Vector_Settings()
                    {
                        Name = $"[{i}]"
                    });
                Nodes.Where(n => n.Name == "resHar")
                    .FirstOrDefault()?.Nodes.Add(new TIec61850ModelCDC_Vector_Settings()
                    {
                        Name = $"[{i}]"
                    });
            }
            // These entries are added after the loop, so they follow the six containers in Nodes.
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

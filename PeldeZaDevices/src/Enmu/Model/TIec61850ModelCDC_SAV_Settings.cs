/*
 * Builds a sampled analogue value object with twelve children: analogue value nodes for instMag,
 * min and max, a unit node, a scaled value config, and seven NodeDA leaves.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Sampled analogue value
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_SAV_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// Compared with the measured value class, there are no db, range or sub* entries, and min
        /// and max are analogue value nodes rather than plain leaves.
        /// </summary>
        public TIec61850ModelCDC_SAV_Settings()
        {
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "instMag" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "q" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "t" });
            Nodes.Add(new TIec61850ModelCDC_Unit_Settings() { Name = "units" });
            Nodes.Add(new TIec61850ModelCDC_ScaledValueConfig_Settings() { Name = "sVC" });
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "min" });
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "max" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
        }
    }
}

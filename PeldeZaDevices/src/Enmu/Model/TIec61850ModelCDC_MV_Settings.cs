/*
 * Builds a measured value object: the constructor adds twenty children to the inherited Nodes.
 * instMag, mag and subMag are analogue value nodes, units, sVC and rangeC are typed settings
 * nodes, and every other entry is a plain NodeDA leaf.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Measured value
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_MV_Settings : TIec61850ModelCDC_NodeDO
    {
        /// <summary>
        /// The layout follows CMV with analogue values in place of vectors, a single sVC in place
        /// of magSVC and angSVC, and no angRef. Here sVC is added before rangeC, the reverse of the
        /// CMV order.
        /// </summary>
        public TIec61850ModelCDC_MV_Settings()
        {
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "instMag" });
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "mag" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "range" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "q" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "t" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subEna" });
            Nodes.Add(new TIec61850ModelCDC_AnalogueValue_Settings() { Name = "subMag" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subQ" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subID" });
            Nodes.Add(new TIec61850ModelCDC_Unit_Settings() { Name = "units" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "db" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "zeroDb" });
            Nodes.Add(new TIec61850ModelCDC_ScaledValueConfig_Settings() { Name = "sVC" });
            Nodes.Add(new TIec61850ModelCDC_RangeConfig_Settings() { Name = "rangeC" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "smpRate" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
        }
    }
}

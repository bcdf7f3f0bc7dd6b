/*
 * Builds a complex measurand node: the constructor adds twenty-two children to the inherited
 * Nodes, mixing plain NodeDA leaves with typed settings nodes (vector, unit, range config and
 * scaled value config), whose own constructors may add further children. The DEL, SEQ, WYE, HDEL,
 * HMV and HWYE classes all reuse this CMV tree as a building block, so any change here reshapes
 * all of them.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Complex measurand
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_CMV_Settings : TIec61850ModelCDC_NodeDO
    {
        public TIec61850ModelCDC_CMV_Settings()
        {
            // instCVal, cVal and subCVal are vector nodes rather than leaves, so each one carries
            // its own subtree.
            Nodes.Add(new TIec61850ModelCDC_Vector_Settings() { Name = "instCVal" });
            Nodes.Add(new TIec61850ModelCDC_Vector_Settings() { Name = "cVal" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "range" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "q" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "t" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subEna" });
            Nodes.Add(new TIec61850ModelCDC_Vector_Settings() { Name = "subCVal" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subQ" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "subID" });
            Nodes.Add(new TIec61850ModelCDC_Unit_Settings() { Name = "units" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "db" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "zeroDb" });
            // rangeC is a range config node, unlike the plain range leaf added earlier, and it
            // comes before the two scaled value configs.
            Nodes.Add(new TIec61850ModelCDC_RangeConfig_Settings() { Name = "rangeC" });
            Nodes.Add(new TIec61850ModelCDC_ScaledValueConfig_Settings() { Name = "magSVC" });
            Nodes.Add(new TIec61850ModelCDC_ScaledValueConfig_Settings() { Name = "angSVC" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "angRef" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "smpRate" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "d" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dU" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcNs" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "cdcName" });
            Nodes.Add(new TIec61850ModelCDC_NodeDA() { Name = "dataNs" });
        }
    }
}

/*
 * Models an IEC 61850 ING integer setting as a tree of typed data attributes, each tagged with a
 * functional constraint. The constructor creates every attribute once and then calls Init.
 * InitNodes flags the extension attributes as available or not from IsExCDC and IsExData, then
 * rebuilds the child list in a fixed order.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// CDC ING: integer status setting, set per setting group (SP, SG, SE) within its limits.
    /// </summary>
    public class ING : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.ING;

        /// <summary>
        /// The three setVal attributes share one name and differ only by functional constraint: SP,
        /// SG or SE.
        /// </summary>
        public DA_INT32 SP_setVal { get; set; }
        public DA_INT32 SG_setVal { get; set; }
        public DA_INT32 SE_setVal { get; set; }
        public DA_INT32 minVal { get; set; }
        public DA_INT32 maxVal { get; set; }
        public DA_INT32U stepSize { get; set; }
        public Unit units { get; set; }
        public DA_VISIBLE_STRING d { get; set; }
        public DA_UNICODE_STRING dU { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        public ING(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }

        public ING(ModelNode parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
            // Only SP_setVal and the CF attributes get dchg set here; the SG, SE, DC and EX
            // attributes are not given it.
            SP_setVal = new DA_INT32(this, TypeFunctionalConstrain.SP, "setVal") { dchg = true };
            SG_setVal = new DA_INT32(this, TypeFunctionalConstrain.SG, "setVal");
            SE_setVal = new DA_INT32(this, TypeFunctionalConstrain.SE, "setVal");
            minVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "minVal") { dchg = true };
            maxVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "maxVal") { dchg = true };
            stepSize = new DA_INT32U(this, TypeFunctionalConstrain.CF, "stepSize") { dchg = true };
            units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            Init();
        }

        public override void InitNodes()
        {
            // The EX attributes are only flagged unavailable, never left out of Nodes, so a later
            // change to IsExCDC or IsExData takes effect on the next call.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            // Clearing first keeps repeated calls from adding duplicates, and the add order fixes
            // the child order.
            Nodes.Clear();
            Nodes.Add(SP_setVal);
            Nodes.Add(SG_setVal);
            Nodes.Add(SE_setVal);
            Nodes.Add(minVal);
            Nodes.Add(maxVal);
            Nodes.Add(stepSize);
            Nodes.Add(units);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}

/*
 * Models an HST data object. The constructor creates the histogram value, quality, time stamp,
 * configuration and description attributes, then Init lists them in Nodes in one fixed order. The
 * list is the same for every edition. Only the availability of the EX attributes varies, and
 * InitNodes recomputes it from IsExCDC and IsExData each time it runs.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class HST : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.HST;

        #region attribute 

        public ARRAY hstVal{ get; set; }
        public DA_Quality q{ get; set; }
        public DA_TimeStamp t{ get; set; }
        public DA_INT16U numPts { get; set; }
        public ARRAY hstRangeC { get; set; }
        public Unit xUnits { get; set; }
        public Unit yUnits { get; set; }
        public Unit units { get; set; }
        public DA_INT16U maxPts { get; set; }
        public DA_VISIBLE_STRING xd { get; set; }
        public DA_UNICODE_STRING xdU { get; set; }
        public DA_VISIBLE_STRING yd { get; set; }
        public DA_UNICODE_STRING ydU { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #region construct

        public HST(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public HST(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        public HST(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // hstVal is the ST status value. ARRAY and Unit are reached through the Iec61850
            // namespace qualifier here and in the lines below.
            hstVal = new Iec61850.ARRAY(this, TypeFunctionalConstrain.ST, "hstVal", true);
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            // Of the CF configuration attributes, numPts, hstRangeC, xUnits and yUnits are marked
            // dchg, while units and maxPts are not.
            numPts = new DA_INT16U(this, TypeFunctionalConstrain.CF, "numPts", true) { dchg = true };
            hstRangeC = new Iec61850.ARRAY(this, TypeFunctionalConstrain.CF, "hstRangeC", true) { dchg = true };
            xUnits = new Iec61850.Unit(this, TypeFunctionalConstrain.CF, "xUnits", true) { dchg = true };
            yUnits = new Iec61850.Unit(this, TypeFunctionalConstrain.CF, "yUnits") { dchg = true };
            units = new Iec61850.Unit(this, TypeFunctionalConstrain.CF, "units");
            maxPts = new DA_INT16U(this, TypeFunctionalConstrain.CF, "maxPts", true);
            // xd and yd, with their Unicode forms xdU and ydU, are DC description attributes
            // alongside the general d and dU.
            xd = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "xd");
            xdU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "xdU");
            yd = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "yd");
            ydU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "ydU");
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Must follow the assignments, because InitNodes reads each property.
            Init();
        }

        #endregion

        #region UI binding

        public override void InitNodes()
        {
            // cdcNs and cdcName follow IsExCDC, and dataNs follows IsExData; all three are still
            // added to Nodes.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // Clearing first means a second call replaces the list rather than appending to it.
            Nodes.Clear();

            Nodes.Add(hstVal);
            Nodes.Add(q);
            Nodes.Add(t);
            Nodes.Add(numPts);
            Nodes.Add(hstRangeC);
            Nodes.Add(xUnits);
            Nodes.Add(yUnits);
            Nodes.Add(units);
            Nodes.Add(maxPts);
            Nodes.Add(xd);
            Nodes.Add(xdU);
            Nodes.Add(yd);
            Nodes.Add(ydU);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        public void Init()
        {
            InitNodes();
        }

        #endregion

        /// <summary>
        /// HST has no edition-specific layout, so the node list stays as InitNodes built it.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}

using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// CDC CSG: curve shape setting, points of a curve per setting group (SP, SG, SE).
    /// </summary>
    public class CSG : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.CSG;

        public Unit xUnits { get; set; }
        public Unit yUnits { get; set; }
        public DA_VISIBLE_STRING xD { get; set; }
        public DA_VISIBLE_STRING yD { get; set; }
        public DA_INT16U SP_numPts { get; set; }
        public ARRAY SP_crvPts { get; set; }
        public DA_INT16U SG_numPts { get; set; }
        public ARRAY SG_crvPts { get; set; }
        public DA_INT16U SE_numPts { get; set; }
        public ARRAY SE_crvPts { get; set; }
        public DA_INT16U maxPts { get; set; }
        public DA_VISIBLE_STRING d { get; set; }
        public DA_UNICODE_STRING dU { get; set; }
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        public CSG(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }

        public CSG(ModelNode parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
            xUnits = new Unit(this, TypeFunctionalConstrain.CF, "xUnits", true) { dchg = true };
            yUnits = new Unit(this, TypeFunctionalConstrain.CF, "yUnits", true) { dchg = true };
            xD = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "xD", true);
            yD = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "yD", true);
            SP_numPts = new DA_INT16U(this, TypeFunctionalConstrain.SP, "numPts") { dchg = true };
            SP_crvPts = new ARRAY(this, TypeFunctionalConstrain.SP, "crvPts") { dchg = true };
            SG_numPts = new DA_INT16U(this, TypeFunctionalConstrain.SG, "numPts");
            SG_crvPts = new ARRAY(this, TypeFunctionalConstrain.SG, "crvPts");
            SE_numPts = new DA_INT16U(this, TypeFunctionalConstrain.SE, "numPts");
            SE_crvPts = new ARRAY(this, TypeFunctionalConstrain.SE, "crvPts");
            maxPts = new DA_INT16U(this, TypeFunctionalConstrain.CF, "maxPts", true) { dchg = true };
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            Init();
        }

        public override void InitNodes()
        {
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            Nodes.Clear();
            Nodes.Add(xUnits);
            Nodes.Add(yUnits);
            Nodes.Add(xD);
            Nodes.Add(yD);
            Nodes.Add(SP_numPts);
            Nodes.Add(SP_crvPts);
            Nodes.Add(SG_numPts);
            Nodes.Add(SG_crvPts);
            Nodes.Add(SE_numPts);
            Nodes.Add(SE_crvPts);
            Nodes.Add(maxPts);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}

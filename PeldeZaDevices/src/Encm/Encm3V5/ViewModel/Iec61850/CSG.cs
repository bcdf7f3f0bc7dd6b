using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Curve shape setting (CSG): the axis units and descriptions, the number of points and the
    /// point arrays per setting constraint.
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
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        public CSG(ModelNode parentNode, string name) : this(parentNode, name, false) { }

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
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            InitNodes();
        }

        public override void InitNodes()
        {
            CdcNamespace.IsUnAvailable = !IsExCDC;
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
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}

using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Analogue setting (ASG): the value setMag per functional constraint (SP, SG, SE), its
    /// configuration (units, sVC, limits, step) and the description and extension attributes.
    /// </summary>
    public class ASG : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.ASG;

        public AnalogueValue SP_setMag { get; set; }
        public AnalogueValue SG_setMag { get; set; }
        public AnalogueValue SE_setMag { get; set; }
        public Unit units { get; set; }
        public ScaledValueConfig sVC { get; set; }
        public AnalogueValue minVal { get; set; }
        public AnalogueValue maxVal { get; set; }
        public AnalogueValue stepSize { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        public ASG(ModelNode parentNode, string name) : this(parentNode, name, false) { }

        public ASG(ModelNode parentNode, string name, bool mandatory) : base(parentNode, name, mandatory)
        {
            // setMag is mandatory in one of the setting constraints; only the SP copy is flagged dchg.
            SP_setMag = new AnalogueValue(this, TypeFunctionalConstrain.SP, "setMag") { dchg = true };
            SG_setMag = new AnalogueValue(this, TypeFunctionalConstrain.SG, "setMag");
            SE_setMag = new AnalogueValue(this, TypeFunctionalConstrain.SE, "setMag");
            units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
            sVC = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC") { dchg = true };
            minVal = new AnalogueValue(this, TypeFunctionalConstrain.CF, "minVal") { dchg = true };
            maxVal = new AnalogueValue(this, TypeFunctionalConstrain.CF, "maxVal") { dchg = true };
            stepSize = new AnalogueValue(this, TypeFunctionalConstrain.CF, "stepSize") { dchg = true };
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
            Nodes.Add(SP_setMag);
            Nodes.Add(SG_setMag);
            Nodes.Add(SE_setMag);
            Nodes.Add(units);
            Nodes.Add(sVC);
            Nodes.Add(minVal);
            Nodes.Add(maxVal);
            Nodes.Add(stepSize);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
    }
}

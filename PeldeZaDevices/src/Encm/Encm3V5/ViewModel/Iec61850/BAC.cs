/*
 * Builds one control data object with an analogue measured value and a persistent flag, and lists
 * all of its attributes as children. The constructor creates every attribute once, each with this
 * object as parent, a functional constraint and a node name, then calls Init to run InitNodes.
 * InitNodes does not check Edition: it always lists the same 30 attributes in a fixed order. Only
 * the availability of the three EX attributes can differ between calls, because it is re-read from
 * IsExCDC and IsExData. UpdateEditionCurrentNode reruns InitNodes to refresh those flags.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class BAC : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.BAC;
      


        public Originator origin { get; set; }
        public DA_INT8U ctlNum { get; set; }
        public AnalogueValue mxVal { get; set; }

        public DA_Quality q { get; set; }
        public DA_TimeStamp t { get; set; }
        public DA_BOOLEAN stSeld { get; set; }

        //Opr
        public DA_BOOLEAN opRcvd { get; set; }
        public DA_BOOLEAN opOk { get; set; }
        public DA_TimeStamp tOpOk { get; set; }

        //Sbv
        public DA_BOOLEAN subEna { get; set; }
        public AnalogueValue subVal { get; set; }
        public DA_Quality subQ { get; set; }
        public DA_VISIBLE_STRING subID { get; set; }

        //Blk
        public DA_BOOLEAN blkEna { get; set; }

        //Cfg
        public DA_BOOLEAN persistent { get; set; }
        public DA_CtlModels ctlModel { get; set; }
        public DA_INT32U sboTimeout { get; set; }
        public DA_SboClasses sboClass { get; set; }
        public Unit units { get; set; }

        //-------New
        public DA_INT32U dB { get; set; }
        public ScaledValueConfig sVC { get; set; }
        public AnalogueValue minVal { get; set; }
        public AnalogueValue maxVal { get; set; }
        public AnalogueValue stepSize { get; set; }
        public DA_INT32U operTimeout { get; set; }
        //----------------
        public DA_VISIBLE_STRING d { get; set; }
        public DA_UNICODE_STRING dU { get; set; }

        //-----EX---------------
        /// <summary>
        /// Attribute cdcNs
        /// </summary>
        public DA_VISIBLE_STRING cdcNs { get; set; }
        /// <summary>
        /// Attribute cdcName
        /// </summary>
        public DA_VISIBLE_STRING cdcName { get; set; }
        /// <summary>
        /// Attribute dataNs
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }

        public BAC(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {

        }

        public BAC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        /// <summary>
        /// Every other constructor ends up here and passes false for the flags it leaves out.
        /// Status attributes use MX, and configuration attributes use CF.
        /// </summary>
        public BAC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            this.origin = new Originator(this, TypeFunctionalConstrain.MX, "origin");
            this.ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.MX, "ctlNum");
            this.mxVal = new AnalogueValue(this, TypeFunctionalConstrain.MX, "mxVal", true)
            {
                dchg = true
            };
            this.q = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true)
            {
                qchg = true
            };
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            this.stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.MX, "stSeld")
            {
                dchg = true
            };

            this.opRcvd = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd")
            {
                dchg = true
            };
            this.opOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk")
            {
                dchg = true
            };
            this.tOpOk = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");

            this.subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            this.subVal = new AnalogueValue(this, TypeFunctionalConstrain.SV, "subVal");
            this.subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            this.subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");

            this.blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");

            // persistent and ctlModel are the only CF attributes given true as their fourth
            // argument. The other CF attributes use the three-argument form.
            this.persistent = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "persistent", true)
            {
                dchg = true
            };
            this.ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true)
            {
                dchg = true
            };
            this.sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout")
            {
                dchg = true
            };
            this.sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass")
            {
                dchg = true
            };
            this.units = new Unit(this, TypeFunctionalConstrain.CF, "units")
            {
                dchg = true
            };
            //2008
            this.dB = new DA_INT32U(this, TypeFunctionalConstrain.CF, "dB") { dchg = true };
            this.sVC = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC") { dchg = true };
            this.minVal = new AnalogueValue(this, TypeFunctionalConstrain.CF, "minVal") { dchg = true };
            this.maxVal = new AnalogueValue(this, TypeFunctionalConstrain.CF, "maxVal") { dchg = true };
            this.stepSize = new AnalogueValue(this, TypeFunctionalConstrain.CF, "stepSize") { dchg = true };
            this.operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout") { dchg = true };

            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Init has to come after all assignments. InitNodes dereferences cdcNs, cdcName and
            // dataNs and adds every field, so an earlier call would fail on a null.
            this.Init();
        }

        /// <summary>
        /// The list does not depend on Edition. All 30 constructed attributes are added on every
        /// call, and the only varying part is the three availability flags set first.
        /// </summary>
        public override void InitNodes()
        {
            this.cdcNs.IsUnAvailable = !IsExCDC;
            this.cdcName.IsUnAvailable = !IsExCDC;
            this.dataNs.IsUnAvailable = !IsExData;

            // Clear runs before the adds, so each rebuild replaces the list. Without it, every
            // UpdateEditionCurrentNode call would append another 30 entries.
            Nodes.Clear();
            Nodes.Add(this.origin);
            Nodes.Add(this.ctlNum);
            Nodes.Add(this.mxVal);
            Nodes.Add(this.q);
            Nodes.Add(this.t);
            Nodes.Add(this.stSeld);

            Nodes.Add(this.opRcvd);
            Nodes.Add(this.opOk);
            Nodes.Add(this.tOpOk);

            Nodes.Add(this.subEna);
            Nodes.Add(this.subVal);
            Nodes.Add(this.subQ);
            Nodes.Add(this.subID);

            Nodes.Add(this.blkEna);

            Nodes.Add(this.persistent);
            Nodes.Add(this.ctlModel);
            Nodes.Add(this.sboTimeout);
            Nodes.Add(this.sboClass);
            Nodes.Add(this.units);
            Nodes.Add(this.dB);

            Nodes.Add(this.sVC);
            Nodes.Add(this.minVal);
            Nodes.Add(this.maxVal);
            Nodes.Add(this.stepSize);
            Nodes.Add(this.operTimeout);


            // The DC text attributes follow the CF group. The EX attributes are added last even
            // when they are marked unavailable.
            Nodes.Add(d);
            Nodes.Add(dU);


            Nodes.Add(this.cdcNs);
            Nodes.Add(this.cdcName);
            Nodes.Add(this.dataNs);
        }

        /// <summary>
        /// Called once by the constructor and only forwards to InitNodes.
        /// </summary>
        public void Init()
        {
            this.InitNodes();
        }
        /// <summary>
        /// Gives the same 30 children every time. Rerunning InitNodes still picks up any change in
        /// IsExCDC or IsExData through the EX flags.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();

        }
    }
}

/*
 * Builds one control data object with analogue values and exposes its attribute nodes as a child
 * list that depends on the edition. The constructor creates every attribute once. Each attribute
 * points back to this object as its parent and gets a functional constraint and an attribute name.
 * The constructor then calls Init, which forwards to InitNodes. InitNodes clears Nodes and refills
 * it from the existing attribute objects: one set when Edition is edition2_0, another set for any
 * other value. UpdateEditionCurrentNode reruns InitNodes, so the list follows edition changes
 * while the same attribute instances are reused.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class APC : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.APC;
      
        /// <summary>
        /// Two attributes have the same node name "setMag" but different constraints, SP here and
        /// MX below. The SP_ and MX_ prefixes keep the two properties apart, and the edition2_0
        /// list adds both.
        /// </summary>
        public AnalogueValue SP_setMag { get; set; }
        public Originator SP_origin { get; set; }

        public DA_TimeStamp SP_operTm { get; set; }

        // MX
        public AnalogueValue MX_setMag { get; set; }
        public Originator MX_origin { get; set; }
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
        public DA_CtlModels ctlModel { get; set; }
        public DA_INT32U sboTimeout { get; set; }
        public DA_SboClasses sboClass { get; set; }
        public Unit units { get; set; }
        //------2008--------
        public DA_INT32U db { get; set; }
        public ScaledValueConfig sVC { get; set; }
        public AnalogueValue minVal { get; set; }
        public AnalogueValue maxVal { get; set; }
        public AnalogueValue stepSize { get; set; }
        public DA_INT32U operTimeout { get; set; }
        //-------------------

        // DC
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


        public APC(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {

        }

        public APC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        /// <summary>
        /// Every other constructor ends up here and passes false for the flags it does not take. A
        /// node built with only a parent and a name therefore reaches the base with mandatory
        /// false.
        /// </summary>
        public APC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            this.SP_setMag = new AnalogueValue(this, TypeFunctionalConstrain.SP, "setMag", true);
            this.SP_origin = new Originator(this, TypeFunctionalConstrain.SP, "origin");
            this.SP_operTm = new DA_TimeStamp(this, TypeFunctionalConstrain.SP, "operTm");


            this.MX_setMag = new AnalogueValue(this, TypeFunctionalConstrain.MX, "setMag", true);
            this.MX_origin = new Originator(this, TypeFunctionalConstrain.MX, "origin");
            this.ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.MX, "ctlNum");
            // The dchg and qchg flags are switched on through object initializers for some
            // attributes only. Attributes with no initializer keep whatever default their own type
            // gives them.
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

            // ctlModel gets dchg and the fourth argument true. It is one of only two CF
            // attributes, with units, that both editions list before the sVC block.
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
            this.db = new DA_INT32U(this, TypeFunctionalConstrain.CF, "db") { dchg = true };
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


            // Init must stay last. InitNodes reads every attribute field and dereferences cdcNs,
            // cdcName and dataNs directly, so calling it before those are assigned would throw a
            // NullReferenceException.
            this.Init();
        }



        /// <summary>
        /// Rebuilds the child list from scratch. Clear runs first, so repeated calls leave exactly
        /// one entry per listed attribute and do not append duplicates.
        /// </summary>
        public override void InitNodes()
        {
            Nodes.Clear();

            // Only an exact match with edition2_0 takes this branch, and any other Edition value
            // falls to else. Example: edition2_0 yields 18 children, including SP_setMag,
            // SP_origin, SP_operTm and MX_setMag. Any other value yields 29 children, drops those
            // four, and adds ctlNum, mxVal, stSeld, the OR, SV and BL attributes, sboTimeout,
            // sboClass, db and operTimeout.
            if (Edition == EditionEnum.edition2_0)
            {
                // The EX attributes are always added to the list. Their availability flags are
                // recomputed on each rebuild: cdcNs and cdcName follow IsExCDC, and dataNs follows
                // IsExData.
                this.cdcNs.IsUnAvailable = !IsExCDC;
                this.cdcName.IsUnAvailable = !IsExCDC;
                this.dataNs.IsUnAvailable = !IsExData;

                // The three SP attributes and MX_setMag are listed only in this branch. They exist
                // in every instance but are hidden under any other edition.
                Nodes.Add(this.SP_setMag);
                Nodes.Add(this.SP_origin);
                Nodes.Add(this.SP_operTm);

                Nodes.Add(this.MX_setMag);
                Nodes.Add(this.MX_origin);


                Nodes.Add(this.q);
                Nodes.Add(this.t);


                Nodes.Add(this.ctlModel);
                Nodes.Add(this.units);


                Nodes.Add(this.sVC);
                Nodes.Add(this.minVal);
                Nodes.Add(this.maxVal);
                Nodes.Add(this.stepSize);


                Nodes.Add(d);
                Nodes.Add(dU);


                Nodes.Add(this.cdcNs);
                Nodes.Add(this.cdcName);
                Nodes.Add(this.dataNs);
            }
            else
            {
                // These flags are the same ones set in the edition2_0 branch. If the rule for one
                // branch changes, the other must change to match.
                this.cdcNs.IsUnAvailable = !IsExCDC;
                this.cdcName.IsUnAvailable = !IsExCDC;
                this.dataNs.IsUnAvailable = !IsExData;

                // This branch starts from MX_origin and omits the SP group. Together with the 4
                // attributes listed only under edition2_0, it covers all 33 constructed
                // attributes.
                Nodes.Add(this.MX_origin);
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

                Nodes.Add(this.ctlModel);
                Nodes.Add(this.sboTimeout);
                Nodes.Add(this.sboClass);
                Nodes.Add(this.units);
                Nodes.Add(this.db);


                Nodes.Add(this.sVC);
                Nodes.Add(this.minVal);
                Nodes.Add(this.maxVal);
                Nodes.Add(this.stepSize);
                Nodes.Add(this.operTimeout);


                Nodes.Add(d);
                Nodes.Add(dU);


                Nodes.Add(this.cdcNs);
                Nodes.Add(this.cdcName);
                Nodes.Add(this.dataNs);
            }


        }
        /// <summary>
        /// Used by the constructor and does nothing beyond running InitNodes.
        /// </summary>
        public void Init()
        {
            this.InitNodes();
        }
        /// <summary>
        /// InitNodes reads Edition on each call, so rerunning it swaps the child list between the
        /// two sets. The attribute objects are not recreated, so any state held in them is kept
        /// across the switch.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();

        }

    }
}

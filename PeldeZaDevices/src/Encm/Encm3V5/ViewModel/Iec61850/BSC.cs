/*
 * Builds one control data object whose state is a ValWithTrans composite, with the status
 * attributes tagged ST. The constructor creates every attribute once and calls Init, which runs
 * InitNodes. InitNodes clears Nodes and refills it with one subset when Edition is edition2_0 and
 * a different subset otherwise. Both branches set the EX availability flags.
 * UpdateEditionCurrentNode reruns InitNodes, so an edition change swaps the listed subset while
 * the same attribute objects are reused.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class BSC : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.BSC;


        public Originator origin { get; set; }
        public DA_INT8U  ctlNum { get; set; }
        public ValWithTrans valWTr { get; set; }

        public DA_Quality q { get; set; }
        public DA_TimeStamp t { get; set; }
        public DA_BOOLEAN stSeld { get; set; }

        //Opr
        public DA_BOOLEAN opRcvd { get; set; }
        public DA_BOOLEAN opOk { get; set; }
        public DA_TimeStamp tOpOk { get; set; }

        //Sbv
        public DA_BOOLEAN subEna { get; set; }
        public ValWithTrans subVal { get; set; }
        public DA_Quality subQ { get; set; }
        public DA_VISIBLE_STRING subID { get; set; }

        //Blk
        public DA_BOOLEAN blkEna { get; set; }

        //Cfg
        public DA_BOOLEAN persistent { get; set; }
        public DA_CtlModels ctlModel { get; set; }
        public DA_INT32U sboTimeout { get; set; }
        public DA_SboClasses sboClass { get; set; }
        public DA_INT8 minVal { get; set; }
        public DA_INT8 maxVal { get; set; }
        public DA_INT8U stepSize { get; set; }
        public DA_INT32U operTimeout { get; set; }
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

        public BSC(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {

        }

        public BSC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        /// <summary>
        /// Every other constructor ends up here and passes false for the flags it omits. Status
        /// attributes use ST, and the OR, SV, BL, CF, DC and EX groups each use their own
        /// constraint.
        /// </summary>
        public BSC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            this.origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            this.ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");

            // valWTr and subVal are ValWithTrans composites. Each builds its own posVal and
            // transInd children with the constraint given here: ST for valWTr and SV for subVal.
            this.valWTr = new ValWithTrans(this, TypeFunctionalConstrain.ST, "valWTr", true)
            {
                dchg = true
            };

            this.q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true)
            {
                qchg = true
            };

            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            this.stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld")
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
            this.subVal = new ValWithTrans(this, TypeFunctionalConstrain.SV, "subVal");

            this.subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            this.subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");

            this.blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");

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

            this.minVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "minVal")
            {
                dchg = true
            };
            this.maxVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "maxVal")
            {
                dchg = true
            };
            // stepSize is the only CF attribute in this class created without the dchg
            // initializer.
            this.stepSize = new DA_INT8U(this, TypeFunctionalConstrain.CF, "stepSize");
            this.operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout")
            {
                dchg = true
            };

            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            //-----EX---------------
            // Attribute cdcNs
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            // Attribute cdcName
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // Attribute dataNs
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must come last. InitNodes dereferences cdcNs, cdcName and dataNs and adds every
            // listed field, so calling it earlier would hit a null.
            this.Init();
        }


        /// <summary>
        /// Rebuilds the child list from scratch. Clear runs first, so repeated calls do not leave
        /// duplicate entries.
        /// </summary>
        public override void InitNodes()
        {
            Nodes.Clear();
            // Only an exact edition2_0 match takes this branch. It lists 21 children and leaves
            // out origin, opRcvd, opOk, tOpOk, blkEna and operTimeout. Any other Edition lists 26
            // children: those six come back and stepSize is dropped.
            if (Edition == EditionEnum.edition2_0)
            {
                // Availability of the EX attributes is recomputed on each rebuild: cdcNs and
                // cdcName follow IsExCDC, and dataNs follows IsExData.
                this.cdcNs.IsUnAvailable = !IsExCDC;
                this.cdcName.IsUnAvailable = !IsExCDC;
                this.dataNs.IsUnAvailable = !IsExData;

                Nodes.Add(this.ctlNum);
                Nodes.Add(this.valWTr);
                Nodes.Add(this.q);
                Nodes.Add(this.t);
                Nodes.Add(this.stSeld);

                Nodes.Add(this.subEna);
                Nodes.Add(this.subVal);
                Nodes.Add(this.subQ);
                Nodes.Add(this.subID);

                Nodes.Add(this.persistent);
                Nodes.Add(this.ctlModel);
                Nodes.Add(this.sboTimeout);
                Nodes.Add(this.sboClass);

                // stepSize is added only here. The other branch goes from maxVal straight to
                // operTimeout.
                Nodes.Add(this.minVal);
                Nodes.Add(this.maxVal);
                Nodes.Add(this.stepSize);

                Nodes.Add(d);
                Nodes.Add(dU);

                Nodes.Add(this.cdcNs);
                Nodes.Add(this.cdcName);
                Nodes.Add(this.dataNs);
            } else
            {
                // Same flag rule as the edition2_0 branch. A change to one branch must be mirrored
                // in the other.
                this.cdcNs.IsUnAvailable = !IsExCDC;
                this.cdcName.IsUnAvailable = !IsExCDC;
                this.dataNs.IsUnAvailable = !IsExData;

                // origin is first in this branch. The OR and BL attributes, missing from the
                // edition2_0 list, appear here between the ST and CF groups.
                Nodes.Add(this.origin);
                Nodes.Add(this.ctlNum);
                Nodes.Add(this.valWTr);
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

                Nodes.Add(this.minVal);
                Nodes.Add(this.maxVal);
                Nodes.Add(this.operTimeout);

                Nodes.Add(d);
                Nodes.Add(dU);

                Nodes.Add(this.cdcNs);
                Nodes.Add(this.cdcName);
                Nodes.Add(this.dataNs);
            }

        }
        public void Init()
        {
            this.InitNodes();
        }
        /// <summary>
        /// InitNodes reads Edition each time, so rerunning it switches between the 21-entry and
        /// 26-entry lists. The attribute objects and any state they hold are kept.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();

        }
    }
}

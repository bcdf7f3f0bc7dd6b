/*
 * Builds the attribute tree of a BSC data object whose layout depends on the edition. The
 * constructor creates every attribute once, each with its functional constraint, mandatory flag
 * and change trigger, and then calls Init. Init and UpdateEditionCurrentNode both go through
 * InitNodes, which clears Nodes and refills it from those same objects for the current Edition.
 * The extension attributes always stay in the list; the IsExCDC and IsExData flags only mark them
 * available or unavailable. Because no object is recreated, values already held by an attribute
 * survive an edition switch.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Common data class BSC. The position is held as a ValWithTrans, both in valWTr and in the
    /// substituted subVal. The attribute set depends on the edition.
    /// </summary>
    public class ControllableStepPosition : CDC
    {
        #region CDC
        public override tCDCEnum cdc { get { return tCDCEnum.BSC; } }
        public Originator origin { get; set; }
        public DA_INT8U ctlNum { get; set; }
        public ValWithTrans valWTr { get; set; }
        public DA_Quality Quality { get; set; }
        public DA_TimeStamp Timestamp { get; set; }
        public DA_BOOLEAN stSeld { get; set; }
        public DA_BOOLEAN OperateReceived { get; set; }
        public DA_BOOLEAN OperateOk { get; set; }
        public DA_TimeStamp OperateOkTimestamp { get; set; }
        public DA_BOOLEAN subEna { get; set; }
        public ValWithTrans subVal { get; set; }
        public DA_Quality subQ { get; set; }
        public DA_VISIBLE_STRING subID { get; set; }
        public DA_BOOLEAN BlockingEnabled { get; set; }
        public DA_BOOLEAN persistent { get; set; }
        public DA_CtlModels ctlModel { get; set; }
        public DA_INT32U sboTimeout { get; set; }
        public DA_SboClasses sboClass { get; set; }
        public DA_INT8 minVal { get; set; }
        public DA_INT8 maxVal { get; set; }
        public DA_INT32U stepSize { get; set; }
        public DA_INT32U operTimeout { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        #endregion

        /// <summary>
        /// These three extension attributes sit outside the CDC region and come last in both
        /// edition lists.
        /// </summary>
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        /// <summary>
        /// The shorter constructors pass false for mandatory and isExLN, so all three build the
        /// same attribute set.
        /// </summary>
        public ControllableStepPosition(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        {

        }
        public ControllableStepPosition(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        {

        }
        public ControllableStepPosition(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // The position and control state sit under ST here, unlike the analogue classes, which
            // use MX.
            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            // valWTr and q are the mandatory status attributes; value changes trigger on dchg and
            // quality changes on qchg.
            valWTr = new ValWithTrans(this, TypeFunctionalConstrain.ST, "valWTr", true) { dchg = true };
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) { qchg = true };
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld") { dchg = true };
            OperateReceived = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd") { dchg = true };
            OperateOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk") { dchg = true };
            OperateOkTimestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            // subVal reuses ValWithTrans, so a substituted position has the same posVal and
            // transInd children as valWTr.
            subVal = new ValWithTrans(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            BlockingEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            persistent = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "persistent", true) { dchg = true };
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true) { dchg = true };
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout") { dchg = true };
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass") { dchg = true };
            // minVal and maxVal are signed 8-bit values. stepSize is unsigned 32-bit and, unlike
            // the other CF attributes, is created without dchg.
            minVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "minVal") { dchg = true };
            maxVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "maxVal") { dchg = true };
            // Because stepSize has no dchg, a change to it is not flagged the way the neighbouring
            // CF attributes are.
            stepSize = new DA_INT32U(this, TypeFunctionalConstrain.CF, "stepSize");
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // Of the three extension attributes, only dataNs is mandatory; InitNodes can still
            // mark it unavailable.
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // InitNodes reads every attribute property, so Init must run only after all of them
            // are assigned.
            Init();
        }

        /// <summary>
        /// The availability flags are set the same way in both branches; only the attribute list
        /// differs between editions.
        /// </summary>
        public override void InitNodes()
        {
            // Both branches rebuild from an empty list, so Nodes holds only the current edition's
            // set after any number of calls.
            Nodes.Clear();
            // Edition 1 omits origin, the operate results, blkEna and operTimeout, but keeps
            // stepSize.
            if (Edition == tEdition.Ed1)
            {
                // IsExCDC and IsExData are read again on each call, so a change to either takes
                // effect at the next rebuild.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                #region CDC Nodes
                // The edition 1 list has 18 CDC attributes plus the 3 extension attributes, 21
                // entries in all.
                Nodes.Add(ctlNum);
                Nodes.Add(valWTr);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(stSeld);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(persistent);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(stepSize);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                #endregion
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
                // The early return keeps the later-edition list from being appended as well.
                return;
            }
            // Later editions add origin, the operate results, blkEna and operTimeout, and leave
            // stepSize out.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            #region CDC Nodes
            // The later-edition list has 23 CDC attributes plus the 3 extension attributes, 26
            // entries in all.
            Nodes.Add(origin);
            Nodes.Add(ctlNum);
            Nodes.Add(valWTr);
            Nodes.Add(Quality);
            Nodes.Add(Timestamp);
            Nodes.Add(stSeld);
            Nodes.Add(OperateReceived);
            Nodes.Add(OperateOk);
            Nodes.Add(OperateOkTimestamp);
            Nodes.Add(subEna);
            Nodes.Add(subVal);
            Nodes.Add(subQ);
            Nodes.Add(subID);
            Nodes.Add(BlockingEnabled);
            Nodes.Add(persistent);
            Nodes.Add(ctlModel);
            Nodes.Add(sboTimeout);
            Nodes.Add(sboClass);
            // minVal and maxVal stay in both editions; only stepSize is swapped out.
            Nodes.Add(minVal);
            Nodes.Add(maxVal);
            Nodes.Add(operTimeout);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            #endregion
            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        /// <summary>
        /// Init does nothing beyond InitNodes.
        /// </summary>
        public void Init()
        {
           
            InitNodes();
        }

        /// <summary>
        /// Rebuilding the list on an edition change swaps stepSize for the later-edition
        /// attributes, and back again.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            // After Edition changes, this must be called for Nodes to match it; moving from
            // edition 1 to a later one grows the list from 21 to 26 entries.
            InitNodes();
        }
    }
}

/*
 * Models an integer status control data object as a fixed set of typed data attributes, each
 * tagged with a functional constraint and some with trigger flags. The constructor creates every
 * attribute once and then calls Init, which runs InitNodes to fill Nodes with the subset and order
 * that the current edition uses. UpdateEditionCurrentNode runs the same InitNodes again, so an
 * edition switch changes only which existing attribute objects are listed. Each rebuild also
 * recomputes whether cdcNs, cdcName and dataNs are available, from IsExCDC and IsExData.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Integer status control data class. Its value and substitution value are ValWithTrans rather
    /// than plain integers.
    /// </summary>
    public class IntegerStatusControl : CDC
    {
        /// <summary>
        /// Fixed to ISC whatever the name or edition, so every instance of this class reports the
        /// same class kind.
        /// </summary>
        public override tCDCEnum cdc
        {
            get { return tCDCEnum.ISC; }
        }

        /// <summary>
        /// Exists in every instance but is listed in Nodes only outside Edition 1.
        /// </summary>
        public Originator origin { get; set; }

        public DA_INT8U ctlNum { get; set; }

        public ValWithTrans valWTr { get; set; }

        public DA_Quality Quality { get; set; }

        public DA_TimeStamp Timestamp { get; set; }

        public DA_BOOLEAN stSeld { get; set; }

        /// <summary>
        /// OperateReceived, OperateOk and OperateOkTimestamp carry the OR constraint and are listed
        /// only outside Edition 1.
        /// </summary>
        public DA_BOOLEAN OperateReceived { get; set; }

        public DA_BOOLEAN OperateOk { get; set; }

        public DA_TimeStamp OperateOkTimestamp { get; set; }

        public DA_BOOLEAN subEna { get; set; }

        public ValWithTrans subVal { get; set; }

        public DA_Quality subQ { get; set; }

        public DA_VISIBLE_STRING subID { get; set; }

        /// <summary>
        /// Listed only outside Edition 1, like the OR attributes above.
        /// </summary>
        public DA_BOOLEAN BlockEnabled { get; set; }

        public DA_BOOLEAN persistent { get; set; }

        public DA_CtlModels ctlModel { get; set; }

        public DA_INT32U sboTimeout { get; set; }

        public DA_SboClasses sboClass { get; set; }

        public DA_INT8 minVal { get; set; }

        public DA_INT8 maxVal { get; set; }

        public DA_INT8U stepSize { get; set; }

        public DA_INT32U operTimeout { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }

        public DA_UNICODE_STRING DescriptionUnicode { get; set; }

        public DA_VISIBLE_STRING CdcNamespace { get; set; }

        public DA_VISIBLE_STRING cdcName { get; set; }

        public DA_VISIBLE_STRING dataNs { get; set; }

        /// <summary>
        /// Both shorter constructors forward to the four-argument one, passing false for every flag
        /// they do not take.
        /// </summary>
        public IntegerStatusControl(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public IntegerStatusControl(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// isExLN is not used. The attributes are created before Init so InitNodes never adds
        /// nulls.
        /// </summary>
        public IntegerStatusControl(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // Created even when the edition is Edition 1, so a later switch can list it without
            // constructing anything new.
            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            // valWTr takes the place of stVal and is mandatory with a data change trigger.
            valWTr = new ValWithTrans(this, TypeFunctionalConstrain.ST, "valWTr", true) {dchg = true};
            // q carries qchg rather than dchg, and t is built with neither trigger flag.
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) {qchg = true};
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            // Unlike INC and SinglePointControl, stSeld, opRcvd and opOk here have no dchg flag.
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld");
            OperateReceived = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd");
            OperateOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk");
            OperateOkTimestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new ValWithTrans(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            BlockEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            // ctlModel is the only CF attribute built with the extra true argument, which valWTr,
            // q, t and dataNs also get.
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true) {dchg = true};
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout") {dchg = true};
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass") {dchg = true};
            // minVal and maxVal are 8-bit signed, so the range is -128..127. stepSize is 8-bit
            // unsigned and has no dchg flag.
            minVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "minVal") {dchg = true};
            maxVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "maxVal") {dchg = true};
            stepSize = new DA_INT8U(this, TypeFunctionalConstrain.CF, "stepSize");
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout") {dchg = true};
            // d and dU are DC attributes listed in both editions and carry no trigger flag.
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            // Whether these EX attributes are marked unavailable is decided in InitNodes, not
            // here.
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // The first Nodes list reflects whatever Edition holds at this point. A later edition
            // change needs UpdateEditionCurrentNode to rebuild the list.
            Init();
        }

        /// <summary>
        /// Clears and refills Nodes, which makes this method safe to call repeatedly. Ed1 lists
        /// stepSize, but later editions drop it and list operTimeout instead.
        /// </summary>
        public override void InitNodes()
        {
            // Without Clear, each rebuild would append a second copy of every attribute to Nodes.
            Nodes.Clear();
            if (Edition == EditionEnum.edition1)
            {
                // These flags are reset on every rebuild, so a change to IsExCDC or IsExData shows
                // only after InitNodes runs again.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                // The Edition 1 list has 20 entries and leaves out origin, opRcvd, opOk, tOpOk and
                // blkEna. Their objects still exist and keep their values.
                Nodes.Add(ctlNum);
                Nodes.Add(valWTr);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(stSeld);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                // stepSize appears only in the Edition 1 list.
                Nodes.Add(stepSize);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                // EX entries are added even when marked unavailable, so code reading Nodes must
                // check IsUnAvailable itself.
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                // Any edition other than edition1 takes this branch and lists 25 entries. The
                // order follows the order in which the constructor creates the attributes.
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
                Nodes.Add(BlockEnabled);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                // operTimeout appears only in the non-Ed1 list, and this class has no units
                // attribute.
                Nodes.Add(operTimeout);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }

        /// <summary>
        /// Only delegates to InitNodes. The constructor uses it for the first build, after every
        /// attribute exists.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Reuses the existing attribute objects, so values entered before an edition switch
        /// survive it.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            // An attribute dropped from the list keeps its object and value. For example, stepSize
            // after leaving Edition 1 reappears unchanged on switching back.
            InitNodes();
        }
    }
}

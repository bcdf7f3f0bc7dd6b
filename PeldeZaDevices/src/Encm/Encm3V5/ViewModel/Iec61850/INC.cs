/*
 * Models the IEC 61850 INC (controllable integer status) common data class as a node in the device
 * model. The constructor creates each data attribute as a child of this node with its functional
 * constraint, and InitNodes then chooses which of them are published in Nodes. The published set
 * depends on Edition, and edition 1 gets a shorter list. InitNodes reads the attribute properties,
 * so it can run only after they all exist: first through Init at the end of the constructor, and
 * later through UpdateEditionCurrentNode.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class INC : CDC
    {
        /// <summary>
        /// Reports tCDCEnum.INC. Its integer-typed stVal, subVal, minVal and maxVal are what set it
        /// apart from the boolean single-point class in this document.
        /// </summary>
        public override tCDCEnum cdc
        {
            get { return tCDCEnum.INC; }
        }

        public Originator origin { get; set; }

        public DA_INT8U ctlNum { get; set; }

        public DA_INT32 stVal { get; set; }

        public DA_Quality Quality { get; set; }

        public DA_TimeStamp Timestamp { get; set; }

        public DA_BOOLEAN stSeld { get; set; }

        public DA_BOOLEAN OperateReceived { get; set; }

        public DA_BOOLEAN OperateOk { get; set; }

        public DA_TimeStamp OperateOkTimestamp { get; set; }

        public DA_BOOLEAN subEna { get; set; }

        public DA_INT32 subVal { get; set; }

        public DA_Quality subQ { get; set; }

        public DA_VISIBLE_STRING subID { get; set; }

        public DA_BOOLEAN BlockEnabled { get; set; }

        public DA_CtlModels ctlModel { get; set; }

        public DA_INT32U sboTimeout { get; set; }

        public DA_SboClasses sboClass { get; set; }

        public DA_INT32 minVal { get; set; }

        public DA_INT32 maxVal { get; set; }

        public DA_INT32U stepSize { get; set; }

        public DA_INT32U operTimeout { get; set; }

        public Unit units { get; set; }

        public DA_VISIBLE_STRING Description { get; set; }

        public DA_UNICODE_STRING DescriptionUnicode { get; set; }

        public DA_VISIBLE_STRING CdcNamespace { get; set; }

        public DA_VISIBLE_STRING cdcName { get; set; }

        public DA_VISIBLE_STRING dataNs { get; set; }

        public INC(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
        }

        public INC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {
        }

        /// <summary>
        /// Both shorter overloads end up here with isExLN false. The base constructor takes
        /// parentNode, name and mandatory, and each attribute below passes this as its parent.
        /// </summary>
        public INC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            // The extra true argument is given only to stVal, q, t, ctlModel and dataNs. dchg and
            // qchg set the data-change and quality-change trigger options. Status, operate-result
            // and configuration attributes get a trigger; the timestamps, substitution, blocking,
            // description and extension attributes do not.
            stVal = new DA_INT32(this, TypeFunctionalConstrain.ST, "stVal", true) {dchg = true};
            Quality = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true) {qchg = true};
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld") {dchg = true};
            // OR, SV, BL, CF, DC and EX below are the operate-received, substitution, blocking,
            // configuration, description and extension functional constraints. Each constraint is
            // fixed when the attribute is created and is not touched when the edition changes.
            OperateReceived = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd") {dchg = true};
            OperateOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk") {dchg = true};
            OperateOkTimestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_INT32(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            BlockEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true) {dchg = true};
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout") {dchg = true};
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass") {dchg = true};
            minVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "minVal") {dchg = true};
            maxVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "maxVal") {dchg = true};
            stepSize = new DA_INT32U(this, TypeFunctionalConstrain.CF, "stepSize") {dchg = true};
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout") {dchg = true};
            units = new Unit(this, TypeFunctionalConstrain.CF, "units") {dchg = true};
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            DescriptionUnicode = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must stay last. InitNodes dereferences CdcNamespace, cdcName and dataNs, so
            // calling it before they are assigned would throw.
            Init();
        }

        public override void InitNodes()
        {
            // Clearing first makes the method repeatable. Each call rebuilds Nodes from scratch,
            // so a second call after an edition change neither duplicates entries nor keeps
            // attributes meant for the other edition.
            Nodes.Clear();
            if (Edition == EditionEnum.edition1)
            {
                // The three extension attributes are marked unavailable unless the base flags
                // IsExCDC or IsExData are set. They are added to Nodes either way, so their
                // availability is carried by the flag rather than by list membership.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                // The edition 1 list leaves out origin, opRcvd, opOk, tOpOk, blkEna, stepSize,
                // operTimeout and units, which gives 19 nodes instead of 27.
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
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
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
            else
            {
                // Any edition other than edition1 takes this full list. The order of the Add calls
                // is the order of the children in Nodes, so a new attribute has to be inserted at
                // the position it should hold.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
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
                Nodes.Add(stepSize);
                Nodes.Add(operTimeout);
                Nodes.Add(units);
                Nodes.Add(Description);
                Nodes.Add(DescriptionUnicode);
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }

        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Only the node list is rebuilt. The attribute objects are kept, so values already set on
        /// them survive an edition switch.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}

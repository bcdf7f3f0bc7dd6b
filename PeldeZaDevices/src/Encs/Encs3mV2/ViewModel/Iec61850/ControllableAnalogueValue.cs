/*
 * Models an IEC 61850 controllable analogue value data object, reporting BAC as its common data
 * class, as a tree of data attributes for the device view model. The four-argument constructor
 * creates every attribute with its functional constraint and name, then Init calls InitNodes to
 * fill the inherited Nodes list. Unlike the setpoint class beside it, InitNodes does not look at
 * Edition. Every call produces the same 30 children, and only the availability of the EX
 * attributes depends on IsExCDC and IsExData. UpdateEditionCurrentNode just reruns that rebuild.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class ControllableAnalogueValue : CDC
    {
        #region CDC

        public override tCDCEnum cdc { get { return tCDCEnum.BAC; } }
        public Originator origin { get; set; }
        public DA_INT8U ctlNum { get; set; }
        public AnalogueValue mxVal { get; set; }
        public DA_Quality Quality { get; set; }
        public DA_TimeStamp Timestamp { get; set; }
        public DA_BOOLEAN stSeld { get; set; }
        public DA_BOOLEAN OperateReceived { get; set; }
        public DA_BOOLEAN OperateOk { get; set; }
        public DA_TimeStamp OperateOkTimestamp { get; set; }
        public DA_BOOLEAN subEna { get; set; }
        public AnalogueValue subVal { get; set; }
        public DA_Quality subQ { get; set; }
        public DA_VISIBLE_STRING subID { get; set; }
        public DA_BOOLEAN BlockingEnabled { get; set; }
        /// <summary>
        /// persistent is a CF attribute, and InitNodes lists it between BlockingEnabled and
        /// ctlModel.
        /// </summary>
        public DA_BOOLEAN persistent { get; set; }
        public DA_CtlModels ctlModel { get; set; }
        public DA_INT32U sboTimeout { get; set; }
        public DA_SboClasses sboClass { get; set; }
        public Unit units { get; set; }
        public DA_INT32U DeadBand { get; set; }
        public ScaledValueConfig ScaleConfiguration { get; set; }
        public AnalogueValue minVal { get; set; }
        public AnalogueValue maxVal { get; set; }
        public AnalogueValue stepSize { get; set; }
        public DA_INT32U operTimeout { get; set; }
        public DA_VISIBLE_STRING Description { get; set; }
        public DA_UNICODE_STRING UnicodeDescription { get; set; }

        #endregion

        /// <summary>
        /// These are extension attributes under the EX constraint. They are always listed last and
        /// flagged unavailable unless IsExCDC (for cdcNs and cdcName) or IsExData (for dataNs)
        /// holds.
        /// </summary>
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        /// <summary>
        /// The shorter overloads forward to the four-argument constructor with mandatory and isExLN
        /// set to false.
        /// </summary>
        public ControllableAnalogueValue(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        {

        }
        public ControllableAnalogueValue(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        {

        }
        public ControllableAnalogueValue(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // Each attribute gets this as its parent, and the functional constraint places it in
            // the MX, OR, SV, BL, CF, DC or EX group of the data model.
            origin = new Originator(this, TypeFunctionalConstrain.MX, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.MX, "ctlNum");
            // dchg and qchg are the IEC 61850 data-change and quality-change trigger options.
            // mxVal, stSeld and the operate flags report on data change, and q reports on quality
            // change.
            mxVal = new AnalogueValue(this, TypeFunctionalConstrain.MX, "mxVal", true) { dchg = true };
            Quality = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true) { qchg = true };
            Timestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.MX, "stSeld") { dchg = true };
            OperateReceived = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd") { dchg = true };
            OperateOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk") { dchg = true };
            OperateOkTimestamp = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new AnalogueValue(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            BlockingEnabled = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            // Every CF attribute from persistent to operTimeout is created with dchg set, so a
            // configuration change counts as a data change.
            persistent = new DA_BOOLEAN(this, TypeFunctionalConstrain.CF, "persistent", true) { dchg = true };
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true) { dchg = true };
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout") { dchg = true };
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass") { dchg = true };
            units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
            DeadBand = new DA_INT32U(this, TypeFunctionalConstrain.CF, "dB") { dchg = true };
            ScaleConfiguration = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC") { dchg = true };
            minVal = new AnalogueValue(this, TypeFunctionalConstrain.CF, "minVal") { dchg = true };
            maxVal = new AnalogueValue(this, TypeFunctionalConstrain.CF, "maxVal") { dchg = true };
            stepSize = new AnalogueValue(this, TypeFunctionalConstrain.CF, "stepSize") { dchg = true };
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout") { dchg = true };
            Description = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            UnicodeDescription = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            CdcNamespace = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init runs after all assignments because InitNodes dereferences the EX attributes and
            // adds every field, and any of them would still be null before this point.
            Init();
        }

        public override void InitNodes()
        {
            // These flags live on the attribute objects themselves, so setting them before the
            // list is cleared still holds once the objects are added back.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            // Clearing makes repeated calls rebuild the list rather than append duplicates.
            Nodes.Clear();
            #region CDC Nodes
            // 27 CDC attributes are added in this order, followed by the 3 EX attributes, giving
            // 30 children on every call.
            Nodes.Add(origin);
            Nodes.Add(ctlNum);
            Nodes.Add(mxVal);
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
            Nodes.Add(units);
            Nodes.Add(DeadBand);
            Nodes.Add(ScaleConfiguration);
            Nodes.Add(minVal);
            Nodes.Add(maxVal);
            Nodes.Add(stepSize);
            Nodes.Add(operTimeout);
            Nodes.Add(Description);
            Nodes.Add(UnicodeDescription);
            #endregion

            Nodes.Add(CdcNamespace);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }

        public void Init()
        {
          
            InitNodes();
        }

        /// <summary>
        /// Because the list does not vary by edition, this only reapplies the EX availability flags
        /// and rebuilds the same 30 children.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}

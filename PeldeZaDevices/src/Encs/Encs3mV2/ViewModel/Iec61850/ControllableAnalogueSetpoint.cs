/*
 * Models an IEC 61850 controllable analogue setpoint data object, reporting APC as its common data
 * class, as a tree of data attributes for the device view model. The four-argument constructor
 * builds every attribute once, each with its functional constraint and name, then calls Init,
 * which calls InitNodes to fill the inherited Nodes list. InitNodes picks the child set by
 * Edition. Ed1 gets the SP/MX setpoint-style attributes, and any other edition gets the measured
 * value, operate, substitution, blocking and configuration attributes. UpdateEditionCurrentNode
 * reruns InitNodes, so an edition switch keeps the same attribute objects and only changes which
 * of them are listed.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    public class ControllableAnalogueSetpoint : CDC
    {
        #region CDC

        public override tCDCEnum cdc { get { return tCDCEnum.APC; } }
        /// <summary>
        /// The SP group of setMag, origin and operTm is added to Nodes only under Ed1. Under other
        /// editions these objects still exist but are not children.
        /// </summary>
        public AnalogueValue SP_setMag { get; set; }
        public Originator SP_origin { get; set; }
        public DA_TimeStamp SP_operTm { get; set; }

        /// <summary>
        /// MX_setMag and MX_origin reuse the names setMag and origin from the SP group, so under
        /// Ed1 only the functional constraint tells the two groups apart. MX_setMag is listed only
        /// in Ed1, while MX_origin is listed in both edition lists.
        /// </summary>
        public AnalogueValue MX_setMag { get; set; }
        public Originator MX_origin { get; set; }

        /// <summary>
        /// ctlNum through BlockingEnabled are listed only for editions other than Ed1.
        /// </summary>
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
        /// Of the configuration attributes, ctlModel, units, ScaleConfiguration, minVal, maxVal and
        /// stepSize appear in both edition lists. sboTimeout, sboClass, DeadBand and operTimeout
        /// appear only outside Ed1.
        /// </summary>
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
        /// These are extension attributes under the EX constraint. InitNodes always lists them last
        /// and marks them unavailable unless IsExCDC (for cdcNs and cdcName) or IsExData (for
        /// dataNs) holds.
        /// </summary>
        public DA_VISIBLE_STRING CdcNamespace { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }

        /// <summary>
        /// The shorter overloads forward to the four-argument constructor with mandatory and isExLN
        /// set to false.
        /// </summary>
        public ControllableAnalogueSetpoint(ModelNode parentNode, string name)
            : this(parentNode, name, false, false)
        {

        }
        public ControllableAnalogueSetpoint(ModelNode parentNode, string name, bool mandatory)
            : this(parentNode, name, mandatory, false)
        {

        }
        public ControllableAnalogueSetpoint(ModelNode parentNode, string name, bool mandatory, bool isExLN)
            : base(parentNode, name, mandatory)
        {
            // Every attribute is created here whatever the edition, with this as its parent, so an
            // edition switch only has to rebuild Nodes.
            SP_setMag = new AnalogueValue(this, TypeFunctionalConstrain.SP, "setMag", true);
            SP_origin = new Originator(this, TypeFunctionalConstrain.SP, "origin");
            SP_operTm = new DA_TimeStamp(this, TypeFunctionalConstrain.SP, "operTm");

            MX_setMag = new AnalogueValue(this, TypeFunctionalConstrain.MX, "setMag", true);
            MX_origin = new Originator(this, TypeFunctionalConstrain.MX, "origin");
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
           
            // Every CF attribute below, from ctlModel to operTimeout, is created with dchg set, so
            // a configuration change counts as a data change.
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true) { dchg = true };
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout") { dchg = true };
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass") { dchg = true };
            units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
            DeadBand = new DA_INT32U(this, TypeFunctionalConstrain.CF, "db") { dchg = true };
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
            // Init must come last because InitNodes reads CdcNamespace, cdcName and dataNs and
            // adds the attributes, all of which are null until the assignments above have run.
            Init();
        }

        public override void InitNodes()
        {
            // Clearing first lets InitNodes be called again, as UpdateEditionCurrentNode does.
            // Without it a second call would append every attribute a second time.
            Nodes.Clear();
            // The Ed1 path adds 18 children (15 CDC attributes, then the 3 EX ones) and returns,
            // so the later list is never appended as well.
            if (Edition == tEdition.Ed1)
            {
                // The availability flags are recomputed on every call, so a change in IsExCDC or
                // IsExData takes effect on the next rebuild.
                CdcNamespace.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;

                #region CDC Nodes
                Nodes.Add(SP_setMag);
                Nodes.Add(SP_origin);
                Nodes.Add(SP_operTm);
                Nodes.Add(MX_setMag);
                Nodes.Add(MX_origin);
                Nodes.Add(Quality);
                Nodes.Add(Timestamp);
                Nodes.Add(ctlModel);
                Nodes.Add(units);
                Nodes.Add(ScaleConfiguration);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(stepSize);
                Nodes.Add(Description);
                Nodes.Add(UnicodeDescription);
                #endregion
                Nodes.Add(CdcNamespace);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
                return;
            }
            // Any edition other than Ed1 reaches here and gets 29 children: 26 CDC attributes in
            // this order, then the 3 EX ones.
            CdcNamespace.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            #region CDC Nodes
            Nodes.Add(MX_origin);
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
        /// Called when the edition changes; it recomputes only list membership and reuses the
        /// attribute objects built in the constructor.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
    }
}

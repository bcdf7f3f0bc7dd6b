/*
 * Builds the controllable analogue set point data object as a tree of attributes whose layout
 * depends on Edition. The constructor creates the union of the attributes for both layouts, each
 * with this object as parent and its functional constraint. Init then calls InitNodes, which
 * clears Nodes and adds only the subset for the current Edition. UpdateEditionCurrentNode calls
 * InitNodes again, so switching Edition swaps the visible children without rebuilding any
 * attribute object, and values set on an attribute survive while it is hidden. Edition 1 shows 18
 * children and every other edition shows 29. In both layouts the EX attributes are marked
 * unavailable unless IsExCDC or IsExData is set.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class ControllableAnalogueSetPoint : CDC
    {
        #region mag Members
        #region Properties
        /// <summary>
        /// The class code this object reports is APC.
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.APC;
        #endregion
        #region SP
        /// <summary>
        /// The three SP attributes appear only in the edition 1 layout.
        /// </summary>
        public AnalogueValue SP_setMag { get; set; }
        public Originator SP_origin { get; set; }
        public DA_TimeStamp SP_operTm { get; set; }
        #endregion
        #region MX
        /// <summary>
        /// MX_setMag is edition 1 only, while MX_origin appears in both layouts.
        /// </summary>
        public AnalogueValue MX_setMag { get; set; }
        public Originator MX_origin { get; set; }

        /// <summary>
        /// ctlNum, mxVal and stSeld are listed only in the edition 2 layout; q and t appear in
        /// both.
        /// </summary>
        public DA_INT8U ctlNum { get; set; }
        public AnalogueValue mxVal { get; set; }
        public DA_Quality q { get; set; }
        public DA_TimeStamp t { get; set; }
        public DA_BOOLEAN stSeld { get; set; }
        #endregion
        #region OR
        /// <summary>
        /// The OR, SV and BL attributes are all edition 2 only.
        /// </summary>
        public DA_BOOLEAN opRcvd { get; set; }
        public DA_BOOLEAN opOk { get; set; }
        public DA_TimeStamp tOpOk { get; set; }
        #endregion
        #region SV
        public DA_BOOLEAN subEna { get; set; }
        public AnalogueValue subVal { get; set; }
        public DA_Quality subQ { get; set; }
        public DA_VISIBLE_STRING subID { get; set; }
        #endregion
        #region  BL
        public DA_BOOLEAN blkEna { get; set; }
        #endregion
        #region CF
        /// <summary>
        /// ctlModel is in both layouts; sboTimeout, sboClass and operTimeout are edition 2 only.
        /// </summary>
        public DA_CtlModels ctlModel { get; set; }
        public DA_INT32U sboTimeout { get; set; }
        public DA_SboClasses sboClass { get; set; }
        public DA_INT32U operTimeout { get; set; }
        #endregion
        //이상 세 그룹 이 ctrl 유형
        #region CF not ctrl
        public Unit units { get; set; }
        /// <summary>
        /// db is edition 2 only; the other non-control CF attributes appear in both layouts.
        /// </summary>
        public DA_INT32U db { get; set; }
        public ScaledValueConfig sVC { get; set; }
        public AnalogueValue minVal { get; set; }
        public AnalogueValue maxVal { get; set; }
        public AnalogueValue stepSize { get; set; }
        #endregion
        #region DC
        /// <summary>
        /// A free (user-defined) text description of this element
        /// </summary>
        public DA_VISIBLE_STRING d { get; set; }
        /// <summary>
        /// A free (user-defined) Unicode text description of this element
        /// </summary>
        public DA_UNICODE_STRING dU { get; set; }
        #endregion

        #region DA EX
        /// <summary>
        /// Namespace for extended CDC usage
        /// </summary>
        public DA_VISIBLE_STRING cdcNs { get; set; }
        /// <summary>
        /// Name of extended CDC, see also the cdc attribute
        /// </summary>
        public DA_VISIBLE_STRING cdcName { get; set; }
        /// <summary>
        /// Namespace for extended data objects, if available
        /// </summary>
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion
        #endregion

        #region Excution Class
        public ControllableAnalogueSetPoint(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {

        }
        public ControllableAnalogueSetPoint(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        /// <summary>
        /// isExLN is accepted but not stored here, unlike in AnalogueSettingGroup.
        /// </summary>
        public ControllableAnalogueSetPoint(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // setMag is created twice, under SP and under MX; both copies are mandatory but
            // neither is flagged dchg.
            SP_setMag = new AnalogueValue(this, TypeFunctionalConstrain.SP, "setMag", true);
            // SP_origin and MX_origin are separate Originator subtrees, each giving its own
            // constraint to its orCat and orIdent children.
            SP_origin = new Originator(this, TypeFunctionalConstrain.SP, "origin");
            SP_operTm = new DA_TimeStamp(this, TypeFunctionalConstrain.SP, "operTm");
            MX_setMag = new AnalogueValue(this, TypeFunctionalConstrain.MX, "setMag", true);
            MX_origin = new Originator(this, TypeFunctionalConstrain.MX, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.MX, "ctlNum");
            // mxVal is the mandatory measured value and is flagged dchg.
            mxVal = new AnalogueValue(this, TypeFunctionalConstrain.MX, "mxVal", true) { dchg = true };
            // q uses qchg instead of dchg, and t is mandatory but carries no trigger flag.
            q = new DA_Quality(this, TypeFunctionalConstrain.MX, "q", true) { qchg = true };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.MX, "t", true);
            // stSeld and the OR booleans carry dchg; tOpOk carries none.
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.MX, "stSeld") { dchg = true };

            //OperateReceived
            #region OR
            opRcvd = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd") { dchg = true };
            opOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk") { dchg = true };
            tOpOk = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            #endregion
            #region SV
            // The SV and BL attributes are created without trigger flags.
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new AnalogueValue(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");
            #endregion
            #region  BL
            blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            #endregion
            #region CF
            // ctlModel is the only mandatory CF attribute; every CF attribute is flagged dchg.
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true) { dchg = true };
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout") { dchg = true };
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass") { dchg = true };
            #endregion
            units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
            db = new DA_INT32U(this, TypeFunctionalConstrain.CF, "db") { dchg = true };
            sVC = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC") { dchg = true };
            minVal = new AnalogueValue(this, TypeFunctionalConstrain.CF, "minVal") { dchg = true };
            maxVal = new AnalogueValue(this, TypeFunctionalConstrain.CF, "maxVal") { dchg = true };
            stepSize = new AnalogueValue(this, TypeFunctionalConstrain.CF, "stepSize") { dchg = true };
            // operTimeout is created after the non-control CF group, and edition 2 lists it after
            // stepSize in the same position.
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout") { dchg = true };
            #region DC
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");
            #endregion

            #region EX
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // dataNs is mandatory, while cdcNs and cdcName are optional.
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            #endregion
            // Init must come after all assignments, because InitNodes reads every attribute in
            // both layouts.
            Init();
        }
        #endregion
        #region Methods

        /// <summary>
        /// 트리에 아이템 넣기/지우기 이것만 사용.
        /// </summary>
        public override void InitNodes()
        {
            // Clearing first lets an edition switch replace the whole child list instead of adding
            // to it.
            Nodes.Clear();
            // Only edition1 selects the short layout; edition2_0 and any other value fall through
            // to default.
            switch (Edition)
            {
                case EditionEnum.edition1:
                    // The same availability lines are repeated in both branches, so the EX flags
                    // are refreshed whatever the edition.
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    dataNs.IsUnAvailable = !IsExData;
                    // The edition 1 layout has 18 children: the SP trio, MX_setMag, MX_origin, q,
                    // t, ctlModel, the five non-control CF attributes, then the DC and EX strings.
                    Nodes.Add(SP_setMag);
                    Nodes.Add(SP_origin);
                    Nodes.Add(SP_operTm);
                    Nodes.Add(MX_setMag);
                    Nodes.Add(MX_origin);
                    Nodes.Add(q);
                    Nodes.Add(t);
                    Nodes.Add(ctlModel);
                    Nodes.Add(units);
                    Nodes.Add(sVC);
                    Nodes.Add(minVal);
                    Nodes.Add(maxVal);
                    Nodes.Add(stepSize);
                    Nodes.Add(d);
                    Nodes.Add(dU);
                    Nodes.Add(cdcNs);
                    Nodes.Add(cdcName);
                    Nodes.Add(dataNs);
                    break;
                // The edition 2 layout has 29 children and drops SP_setMag, SP_origin, SP_operTm
                // and MX_setMag.
                case EditionEnum.edition2_0:
                default:
                    cdcNs.IsUnAvailable = !IsExCDC;
                    cdcName.IsUnAvailable = !IsExCDC;
                    dataNs.IsUnAvailable = !IsExData;
                    // This block adds the MX group, with MX_origin first, then ctlNum, mxVal, q, t
                    // and stSeld.
                    Nodes.Add(MX_origin);
                    Nodes.Add(ctlNum);
                    Nodes.Add(mxVal);
                    Nodes.Add(q);
                    Nodes.Add(t);
                    Nodes.Add(stSeld);
                    // The OR, SV and BL attributes follow, in that order.
                    Nodes.Add(opRcvd);
                    Nodes.Add(opOk);
                    Nodes.Add(tOpOk);
                    Nodes.Add(subEna);
                    Nodes.Add(subVal);
                    Nodes.Add(subQ);
                    Nodes.Add(subID);
                    Nodes.Add(blkEna);
                    // The CF control attributes come next, then the non-control CF ones, with
                    // operTimeout after stepSize.
                    Nodes.Add(ctlModel);
                    Nodes.Add(sboTimeout);
                    Nodes.Add(sboClass);
                    Nodes.Add(units);
                    Nodes.Add(db);
                    Nodes.Add(sVC);
                    Nodes.Add(minVal);
                    Nodes.Add(maxVal);
                    Nodes.Add(stepSize);
                    Nodes.Add(operTimeout);
                    // Both layouts end with the same five DC and EX strings.
                    Nodes.Add(d);
                    Nodes.Add(dU);
                    Nodes.Add(cdcNs);
                    Nodes.Add(cdcName);
                    Nodes.Add(dataNs);
                    break;
            }
        }
        /// <summary>
        /// 생성자 간략화목적.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// The shown code rebuilds the child list here because that list depends on Edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
        #endregion
    }
}

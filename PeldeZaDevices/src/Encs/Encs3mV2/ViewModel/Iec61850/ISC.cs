/*
 * Models an IEC 61850 ISC data object as a tree node whose child attribute objects are all created
 * once, in the constructor, each with this instance as parent, a functional constraint and its
 * name. Both the state and its substitute are ValWithTrans attributes rather than plain integers,
 * and the configured range uses 8-bit types. Init, called last, delegates to InitNodes, which
 * clears Nodes and re-adds attributes in an order chosen by Edition. UpdateEditionCurrentNode
 * reruns InitNodes so that the children follow an edition change.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using Device = PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Device;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Because attribute objects persist across edition changes, values survive while an attribute
    /// is absent from Nodes.
    /// </summary>
    public class ISC : CDC
    {
        #region Override Fields
        /// <summary>
        /// Reports the common data class as ISC through the cdc override from the CDC base.
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.ISC;
        #endregion

        #region Private Fields
        #endregion

        #region Public Properties

        #region STATUS INFORMATION

        public Originator origin { get; set; }

        public DA_INT8U ctlNum { get; set; }

        /// <summary>
        /// valWTr and subVal share the ValWithTrans type, so a substituted value carries the same
        /// structure as the live one.
        /// </summary>
        public ValWithTrans valWTr { get; set; }

        public DA_Quality q { get; set; }

        public DA_TimeStamp t { get; set; }

        public DA_BOOLEAN stSeld { get; set; }

        public DA_BOOLEAN opRcvd { get; set; }

        public DA_BOOLEAN opOk { get; set; }

        public DA_TimeStamp tOpOk { get; set; }
        #endregion

        #region SUBSTITUTION

        public DA_BOOLEAN subEna { get; set; }

        public ValWithTrans subVal { get; set; }

        public DA_Quality subQ { get; set; }

        public DA_VISIBLE_STRING subID { get; set; }
        #endregion

        #region CF - EXTENDED DEFINITION
        public DA_BOOLEAN blkEna { get; set; }

        public DA_BOOLEAN persistent { get; set; }

        public DA_CtlModels ctlModel { get; set; }

        public DA_INT32U sboTimeout { get; set; }

        public DA_SboClasses sboClass { get; set; }
        /// <summary>
        /// minVal and maxVal are signed 8-bit and stepSize is unsigned 8-bit, a narrower range than
        /// the 32-bit limits used for INC.
        /// </summary>
        public DA_INT8 minVal { get; set; }

        public DA_INT8 maxVal { get; set; }

        public DA_INT8U stepSize { get; set; }

        public DA_INT32U operTimeout { get; set; }
        #endregion

        #region DC - EXTENDED DEFINITION
        public DA_VISIBLE_STRING d { get; set; }

        public DA_UNICODE_STRING dU { get; set; }
        #endregion

        #region EX - EXTENDED DEFINITION
        public DA_VISIBLE_STRING cdcNs { get; set; }

        public DA_VISIBLE_STRING cdcName { get; set; }

        public DA_VISIBLE_STRING dataNs { get; set; }

        #endregion

        #endregion

        #region Public Methods

        #endregion

        #region Constructor

        public ISC(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public ISC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        /// <summary>
        /// All listed attributes must exist before Init runs, since InitNodes dereferences cdcNs,
        /// cdcName and dataNs and adds each property to Nodes.
        /// </summary>
        public ISC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {

            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            // Only valWTr and the configuration attributes get dchg and only q gets qchg; stSeld,
            // opRcvd, opOk and tOpOk are created with no trigger flag.
            valWTr = new ValWithTrans(this, TypeFunctionalConstrain.ST, "valWTr", true)
            {
                dchg = true
            };
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true)
            {
                qchg = true
            };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld");
            opRcvd = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd");
            opOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk");
            tOpOk = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new ValWithTrans(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");

            //CF
            blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, "ctlModel", true)
            {
                dchg = true
            };
            sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "sboTimeout")
            {
                dchg = true
            };
            sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, "sboClass")
            {
                dchg = true
            };

            minVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "minVal")
            {
                dchg = true
            };
            maxVal = new DA_INT8(this, TypeFunctionalConstrain.CF, "maxVal")
            {
                dchg = true
            };
            // Created without a trigger flag, unlike the other numeric CF attributes around it.
            stepSize = new DA_INT8U(this, TypeFunctionalConstrain.CF, "stepSize");
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout")
            {
                dchg = true
            };

            //DC
            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            //EX
            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);

            // Kept last so the first child list is built from fully constructed attributes.
            Init();
        }

        /// <summary>
        /// Edition1 yields 20 children; any other edition yields 25, with origin, opRcvd, opOk,
        /// tOpOk, blkEna and operTimeout included. The Add order is the display order.
        /// </summary>
        public override void InitNodes()
        {
            // Clearing first makes repeated calls idempotent.
            Nodes.Clear();
            if (Edition == Iec61850Edition.Edition1)
            {
                // The namespace attributes stay in Nodes and are only flagged unavailable when the
                // base reports no extended class (IsExCDC) or no extended data (IsExData).
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                Nodes.Add(ctlNum);
                Nodes.Add(valWTr);
                Nodes.Add(q);
                Nodes.Add(t);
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
                Nodes.Add(stepSize);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);

            }
            else
            {
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                Nodes.Add(origin);
                Nodes.Add(ctlNum);
                Nodes.Add(valWTr);
                Nodes.Add(q);
                Nodes.Add(t);
                Nodes.Add(stSeld);
                Nodes.Add(opRcvd);
                Nodes.Add(opOk);
                Nodes.Add(tOpOk);
                Nodes.Add(subEna);
                Nodes.Add(subVal);
                Nodes.Add(subQ);
                Nodes.Add(subID);
                Nodes.Add(blkEna);
                Nodes.Add(ctlModel);
                Nodes.Add(sboTimeout);
                Nodes.Add(sboClass);
                Nodes.Add(minVal);
                Nodes.Add(maxVal);
                Nodes.Add(operTimeout);
                Nodes.Add(d);
                Nodes.Add(dU);
                Nodes.Add(cdcNs);
                Nodes.Add(cdcName);
                Nodes.Add(dataNs);
            }
        }

        public void Init()
        {
            InitNodes();
        }

        /// <summary>
        /// Reuses InitNodes so that the list after an edition change matches the one the
        /// constructor builds.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
        #endregion
    }
}

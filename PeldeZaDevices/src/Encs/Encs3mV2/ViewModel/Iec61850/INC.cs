/*
 * Models an IEC 61850 INC data object as a tree node whose child attribute objects are all created
 * once, in the constructor. Each attribute gets this instance as parent, a functional constraint
 * and its standard name. Attributes that should raise reports carry the dchg or qchg trigger flag.
 * The constructor ends with Init, which calls InitNodes to clear Nodes and re-add attributes in a
 * fixed order chosen by Edition. UpdateEditionCurrentNode reruns InitNodes, so the visible
 * children follow an edition change.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;
using Device = PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Device;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Attribute objects are never recreated, so the edition only decides which ones are listed in
    /// Nodes; a value set on an attribute that is later hidden is still there when it is listed
    /// again.
    /// </summary>
    public class INC : CDC
    {
        #region Override Fields
        public override tCDCEnum cdc => tCDCEnum.INC;
        #endregion

        #region Private Fields
        #endregion

        #region Public Properties

        #region STATUS INFORMATION

        /// <summary>
        /// Created for every edition but listed in Nodes only when Edition is not Edition1.
        /// </summary>
        public Originator origin { get; set; }

        public DA_INT8U ctlNum { get; set; }

        /// <summary>
        /// Signed 32-bit state; minVal and maxVal use the same type, so the configured limits and
        /// the state share one number range.
        /// </summary>
        public DA_INT32 stVal { get; set; }

        public DA_Quality q { get; set; }

        public DA_TimeStamp t { get; set; }

        public DA_BOOLEAN stSeld { get; set; }

        public DA_BOOLEAN opRcvd { get; set; }

        public DA_BOOLEAN opOk { get; set; }

        public DA_TimeStamp tOpOk { get; set; }
        #endregion

        #region SUBSTITUTION

        public DA_BOOLEAN subEna { get; set; }

        public DA_INT32 subVal { get; set; }

        public DA_Quality subQ { get; set; }

        public DA_VISIBLE_STRING subID { get; set; }
        #endregion

        #region CF - EXTENDED DEFINITION
        public DA_BOOLEAN blkEna { get; set; }

        public DA_CtlModels ctlModel { get; set; }

        public DA_INT32U sboTimeout { get; set; }

        public DA_SboClasses sboClass { get; set; }
        public DA_INT32 minVal { get; set; }

        public DA_INT32 maxVal { get; set; }

        public DA_INT32U stepSize { get; set; }

        public DA_INT32U operTimeout { get; set; }

        public Unit units { get; set; }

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

        /// <summary>
        /// Both short overloads forward to the four-argument constructor, with mandatory and isExLN
        /// defaulting to false.
        /// </summary>
        public INC(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }
        public INC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }
        /// <summary>
        /// Every attribute property must be assigned before Init runs, because InitNodes
        /// dereferences cdcNs, cdcName and dataNs and adds each property to Nodes; calling Init
        /// earlier would throw a NullReferenceException.
        /// </summary>
        public INC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {

            origin = new Originator(this, TypeFunctionalConstrain.ST, "origin");
            ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, "ctlNum");
            // dchg sets the IEC 61850 data-change trigger on this attribute; q below uses qchg,
            // the quality-change trigger, instead.
            stVal = new DA_INT32(this, TypeFunctionalConstrain.ST, "stVal", true)
            {
                dchg = true
            };
            q = new DA_Quality(this, TypeFunctionalConstrain.ST, "q", true)
            {
                qchg = true
            };
            t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, "t", true);
            stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, "stSeld")
            {
                dchg = true
            };
            // OR-constrained attributes (opRcvd, opOk, tOpOk) are listed, like origin, only
            // outside Edition1.
            opRcvd = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opRcvd")
            {
                dchg = true
            };
            opOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, "opOk")
            {
                dchg = true
            };
            tOpOk = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, "tOpOk");
            subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, "subEna");
            subVal = new DA_INT32(this, TypeFunctionalConstrain.SV, "subVal");
            subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, "subQ");
            subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, "subID");

            //CF
            blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, "blkEna");
            // ctlModel, sboTimeout, sboClass, minVal and maxVal are listed in both editions;
            // stepSize, operTimeout and units are listed only outside Edition1.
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

            minVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "minVal")
            {
                dchg = true
            };
            maxVal = new DA_INT32(this, TypeFunctionalConstrain.CF, "maxVal")
            {
                dchg = true
            };
            stepSize = new DA_INT32U(this, TypeFunctionalConstrain.CF, "stepSize")
            {
                dchg = true
            };
            operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, "operTimeout")
            {
                dchg = true
            };
            units = new Unit(this, TypeFunctionalConstrain.CF, "units")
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

            // Must remain the last constructor step so that InitNodes finds every attribute
            // already built.
            Init();
        }

        /// <summary>
        /// The order of the Add calls is the order in which children appear. Edition1 yields 19
        /// children; any other edition yields 27, adding origin, opRcvd, opOk, tOpOk, blkEna,
        /// stepSize, operTimeout and units.
        /// </summary>
        public override void InitNodes()
        {
            // Clearing first lets this run repeatedly without duplicating children.
            Nodes.Clear();
            if (Edition == Iec61850Edition.Edition1)
            {
                // Namespace attributes are marked unavailable unless the base reports an extended
                // class (IsExCDC) or extended data (IsExData); they stay in Nodes either way, and
                // only the flag changes.
                cdcNs.IsUnAvailable = !IsExCDC;
                cdcName.IsUnAvailable = !IsExCDC;
                dataNs.IsUnAvailable = !IsExData;
                Nodes.Add(ctlNum);
                Nodes.Add(stVal);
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
                Nodes.Add(stVal);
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
                Nodes.Add(stepSize);
                Nodes.Add(operTimeout);
                Nodes.Add(units);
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
        /// Rebuilding through InitNodes keeps the list produced after an edition change identical
        /// to the one the constructor builds.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }


        #endregion
    }
}

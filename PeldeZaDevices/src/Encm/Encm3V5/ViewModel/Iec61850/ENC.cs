/*
 * Models an enumerated controllable data object as child attribute nodes. It uses the same
 * functional-constraint groups as DPC, without pulseConfig. The constructor builds every attribute
 * with this object as parent and picks the enumerated type for stVal and subVal from the object's
 * own name, then Init fills Nodes. InitNodes lays out one fixed list regardless of edition, so a
 * rebuild only refreshes the EX availability flags and the child list.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public class ENC : CDC
    {
        public override tCDCEnum cdc => tCDCEnum.ENC;

        public Originator origin
        {
            get;
            set;
        }

        public DA_INT8U ctlNum
        {
            get;
            set;
        }

        public DA_ENUMERATED stVal
        {
            get;
            set;
        }

        public DA_Quality q
        {
            get;
            set;
        }

        public DA_TimeStamp t
        {
            get;
            set;
        }

        public DA_BOOLEAN stSeld
        {
            get;
            set;
        }

        public DA_BOOLEAN opRcvd
        {
            get;
            set;
        }

        public DA_BOOLEAN opOk
        {
            get;
            set;
        }

        public DA_TimeStamp tOpOk
        {
            get;
            set;
        }

        public DA_BOOLEAN subEna
        {
            get;
            set;
        }

        public DA_ENUMERATED subVal
        {
            get;
            set;
        }

        public DA_Quality subQ
        {
            get;
            set;
        }

        public DA_VISIBLE_STRING subID
        {
            get;
            set;
        }

        public DA_BOOLEAN blkEna
        {
            get;
            set;
        }

        public DA_CtlModels ctlModel
        {
            get;
            set;
        }

        public DA_INT32U sboTimeout
        {
            get;
            set;
        }

        public DA_SboClasses sboClass
        {
            get;
            set;
        }

        public DA_INT32U operTimeout
        {
            get;
            set;
        }

        public DA_VISIBLE_STRING d
        {
            get;
            set;
        }

        public DA_UNICODE_STRING dU
        {
            get;
            set;
        }

        public DA_VISIBLE_STRING cdcNs
        {
            get;
            set;
        }

        public DA_VISIBLE_STRING cdcName
        {
            get;
            set;
        }

        public DA_VISIBLE_STRING dataNs
        {
            get;
            set;
        }

        /// <summary>
        /// Forwards with mandatory and isExLN both false.
        /// </summary>
        public ENC(ModelNode parentNode, string name) : this(parentNode, name, false, false) { }

        public ENC(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false) { }

        /// <summary>
        /// stVal is the only enumerated attribute created as mandatory; subVal takes the default
        /// false. Both go through GetENUMERATED, so their concrete type depends on this object's
        /// name.
        /// </summary>
        public ENC(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            //Common data attribute for ST FC
            this.origin = new Originator(this, TypeFunctionalConstrain.ST, nameof(this.origin));
            this.ctlNum = new DA_INT8U(this, TypeFunctionalConstrain.ST, nameof(this.ctlNum));
            this.stVal = this.GetENUMERATED(this, TypeFunctionalConstrain.ST, nameof(this.stVal), true);
            this.q = new DA_Quality(this, TypeFunctionalConstrain.ST, nameof(this.q), true) { qchg = true };
            this.t = new DA_TimeStamp(this, TypeFunctionalConstrain.ST, nameof(this.t), mandatory: true);
            this.stSeld = new DA_BOOLEAN(this, TypeFunctionalConstrain.ST, nameof(this.stSeld)) { dchg = true };
            //Common data attribute for OR FC
            this.opRcvd = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, nameof(this.opRcvd)) { dchg = true };
            this.opOk = new DA_BOOLEAN(this, TypeFunctionalConstrain.OR, nameof(this.opOk)) { dchg = true };
            this.tOpOk = new DA_TimeStamp(this, TypeFunctionalConstrain.OR, nameof(this.tOpOk));
            //Common data attribute for SV FC
            this.subEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.SV, nameof(this.subEna));
            this.subVal = this.GetENUMERATED(this, TypeFunctionalConstrain.SV, nameof(this.subVal));
            this.subQ = new DA_Quality(this, TypeFunctionalConstrain.SV, nameof(this.subQ));
            this.subID = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.SV, nameof(this.subID));
            //Common data attribute for BL FC
            this.blkEna = new DA_BOOLEAN(this, TypeFunctionalConstrain.BL, nameof(this.blkEna));
            //Common data attribute for CF FC
            this.ctlModel = new DA_CtlModels(this, TypeFunctionalConstrain.CF, nameof(this.ctlModel), mandatory: true) { dchg = true };
            this.sboTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(this.sboTimeout)) { dchg = true };
            this.sboClass = new DA_SboClasses(this, TypeFunctionalConstrain.CF, nameof(this.sboClass)) { dchg = true };
            this.operTimeout = new DA_INT32U(this, TypeFunctionalConstrain.CF, nameof(this.operTimeout)) { dchg = true };
            //Common data attribute for DC FC
            this.d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, nameof(this.d));
            this.dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, nameof(this.dU));
            //Common data attribute for EX FC
            this.cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(this.cdcNs));
            this.cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(this.cdcName));
            this.dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, nameof(this.dataNs), true);
            this.Init();
        }

        /// <summary>
        /// Switches on the Name of the node passed in, which the constructor always passes as this
        /// object. A node named "Mod" gets a DA_ENC_Mod, with dchg and dupd set only when the
        /// attribute is stVal. So Mod.stVal gets both triggers and Mod.subVal gets neither. Any
        /// other name gives a plain DA_ENUMERATED with both triggers on, whichever attribute it is.
        /// </summary>
        private DA_ENUMERATED GetENUMERATED(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false)
        {
            DA_ENUMERATED ENUMERATED;
            switch (parentNode.Name)
            {
                case "Mod":
                    ENUMERATED = new DA_ENC_Mod(parentNode, fc, name, mandatory)
                    {
                        dchg = name == "stVal" ? true : false,
                        dupd = name == "stVal" ? true : false,
                    };
                    break;
                default:
                    ENUMERATED = new DA_ENUMERATED(parentNode, fc, name, mandatory)
                    {
                        dchg = true,
                        dupd = true,
                    };
                    break;
            }
            return ENUMERATED;
        }

        public override void InitNodes()
        {
            //EX
            this.cdcNs.IsUnAvailable = !this.IsExCDC;
            // The three EX attributes stay in the list. They are only flagged unavailable when
            // IsExCDC or IsExData is false.
            this.cdcName.IsUnAvailable = !this.IsExCDC;
            this.dataNs.IsUnAvailable = !this.IsExData;
            // There is no edition branch: every call clears Nodes and re-adds the same 23
            // attributes in this order. Only the EX availability flags set above can differ
            // between calls.
            this.Nodes.Clear();
            this.Nodes.Add(this.origin);
            this.Nodes.Add(this.ctlNum);
            this.Nodes.Add(this.stVal);
            this.Nodes.Add(this.q);
            this.Nodes.Add(this.t);
            this.Nodes.Add(this.stSeld);
            this.Nodes.Add(this.opRcvd);
            this.Nodes.Add(this.opOk);
            this.Nodes.Add(this.tOpOk);
            this.Nodes.Add(this.subEna);
            this.Nodes.Add(this.subVal);
            this.Nodes.Add(this.subQ);
            this.Nodes.Add(this.subID);
            this.Nodes.Add(this.blkEna);
            this.Nodes.Add(this.ctlModel);
            this.Nodes.Add(this.sboTimeout);
            this.Nodes.Add(this.sboClass);
            this.Nodes.Add(this.operTimeout);
            this.Nodes.Add(this.d);
            this.Nodes.Add(this.dU);
            this.Nodes.Add(this.cdcNs);
            this.Nodes.Add(this.cdcName);
            this.Nodes.Add(this.dataNs);
        }

        /// <summary>
        /// Called by the constructor; it has the same effect as InitNodes.
        /// </summary>
        public void Init()
        {
            this.InitNodes();
        }

        /// <summary>
        /// Rebuilds through InitNodes. Since the layout does not depend on the edition, the same 23
        /// attributes come back in the same order.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            this.InitNodes();
        }
    }
}

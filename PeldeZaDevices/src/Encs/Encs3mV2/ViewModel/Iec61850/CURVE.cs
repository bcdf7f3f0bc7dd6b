using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// CURVE data object holds one curve setting in three copies, under SP, SG and SE. Each copy is
    /// setCharact plus the six float parameters A to F. Description and extension attributes
    /// follow. The constructor creates every attribute once, and InitNodes decides which of them
    /// appear in the tree.
    /// </summary>
    public class CURVE : CDC
    {
        #region declaring members
        #region  Properties
        /// <summary>
        /// Identifies this node as the CURVE common data class, so shared code can tell CDC kinds
        /// apart from this value.
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.CURVE;
        #endregion
        #region SP-----
        /// <summary>
        /// The SP copy is the only group built with dchg set, so only edits here raise the
        /// data-change flag.
        /// </summary>
        public DA_setCharact SP_setCharact { get; set; }

        public DA_FLOAT32 SP_setParA { get; set; }
        public DA_FLOAT32 SP_setParB { get; set; }
        public DA_FLOAT32 SP_setParC { get; set; }
        public DA_FLOAT32 SP_setParD { get; set; }
        public DA_FLOAT32 SP_setParE { get; set; }
        public DA_FLOAT32 SP_setParF { get; set; }
        #endregion

        #region  SG SETTINGS VALUES-----
        /// <summary>
        /// The SG and SE copies reuse the SP attribute names. They differ only by functional
        /// constraint, so "setCharact" appears three times under this node.
        /// </summary>
        public DA_setCharact SG_setCharact { get; set; }
        public DA_FLOAT32 SG_setParA { get; set; }
        public DA_FLOAT32 SG_setParB { get; set; }
        public DA_FLOAT32 SG_setParC { get; set; }
        public DA_FLOAT32 SG_setParD { get; set; }
        public DA_FLOAT32 SG_setParE { get; set; }
        public DA_FLOAT32 SG_setParF { get; set; }
        #endregion

        #region  SE EDIT_SETTINGS VALUES-----
        public DA_setCharact SE_setCharact { get; set; }
        public DA_FLOAT32 SE_setParA { get; set; }
        public DA_FLOAT32 SE_setParB { get; set; }
        public DA_FLOAT32 SE_setParC { get; set; }
        public DA_FLOAT32 SE_setParD { get; set; }
        public DA_FLOAT32 SE_setParE { get; set; }
        public DA_FLOAT32 SE_setParF { get; set; }
        #endregion

        #region  DC DESCRIPTIONS-----
        /// <summary>
        /// A free (user-defined) text description of this element
        /// </summary>
        public DA_VISIBLE_STRING d { get; set; }
        /// <summary>
        /// A free (user-defined) Unicode text description of this element
        /// </summary>
        public DA_UNICODE_STRING dU { get; set; }
        #endregion

        #region  EX ADDITIONAL COMMON ATTRIBUTES-----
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
        #region excution class
        /// <summary>
        /// The shorter overloads pass false for both mandatory and isExLN.
        /// </summary>
        public CURVE(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {
            
        }
        public CURVE(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        public CURVE(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // In each group setCharact is built as mandatory and every curve parameter as
            // optional.
            SP_setCharact = new DA_setCharact(this, TypeFunctionalConstrain.SP, "setCharact", true) { dchg = true };
            SP_setParA = new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParA", false) { dchg = true };
            SP_setParB = new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParB", false) { dchg = true };
            SP_setParC = new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParC", false) { dchg = true };
            SP_setParD = new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParD", false) { dchg = true };
            SP_setParE = new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParE", false) { dchg = true };
            SP_setParF = new DA_FLOAT32(this, TypeFunctionalConstrain.SP, "setParF", false) { dchg = true };

            SG_setCharact = new DA_setCharact(this, TypeFunctionalConstrain.SG, "setCharact", true);
            SG_setParA = new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParA", false);
            SG_setParB = new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParB", false);
            SG_setParC = new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParC", false);
            SG_setParD = new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParD", false);
            SG_setParE = new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParE", false);
            SG_setParF = new DA_FLOAT32(this, TypeFunctionalConstrain.SG, "setParF", false);

            SE_setCharact = new DA_setCharact(this, TypeFunctionalConstrain.SE, "setCharact", true);
            SE_setParA = new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParA", false);
            SE_setParB = new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParB", false);
            SE_setParC = new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParC", false);
            SE_setParD = new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParD", false);
            SE_setParE = new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParE", false);
            SE_setParF = new DA_FLOAT32(this, TypeFunctionalConstrain.SE, "setParF", false);

            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d", false);
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU", false);

            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs", false);
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName", false);
            // dataNs is the only extension attribute built as mandatory; cdcNs and cdcName are
            // optional.
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init has to stay last, because InitNodes reads every attribute assigned above.
            // Calling it earlier would put null entries into the tree.
            Init();
        }
        /// <summary>
        /// 트리에 아이템 넣기/지우기 이것만 사용.
        /// </summary>
        public override void InitNodes()
        {
            // Availability of the extension attributes follows IsExCDC and IsExData as they are
            // when this runs. InitNodes must run again after either flag changes.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;

            // Clearing first lets InitNodes be called repeatedly without duplicating children.
            Nodes.Clear();
            // The order of the adds is the order shown in the tree: SP, SG and SE groups, then DC,
            // then EX.
            Nodes.Add(SP_setCharact);
            Nodes.Add(SP_setParA);
            Nodes.Add(SP_setParB);
            Nodes.Add(SP_setParC);
            Nodes.Add(SP_setParD);
            Nodes.Add(SP_setParE);
            Nodes.Add(SP_setParF);
            Nodes.Add(SG_setCharact);
            Nodes.Add(SG_setParA);
            Nodes.Add(SG_setParB);
            Nodes.Add(SG_setParC);
            Nodes.Add(SG_setParD);
            Nodes.Add(SG_setParE);
            Nodes.Add(SG_setParF);
            Nodes.Add(SE_setCharact);
            Nodes.Add(SE_setParA);
            Nodes.Add(SE_setParB);
            Nodes.Add(SE_setParC);
            Nodes.Add(SE_setParD);
            Nodes.Add(SE_setParE);
            Nodes.Add(SE_setParF);
            Nodes.Add(d);
            Nodes.Add(dU);
            Nodes.Add(cdcNs);
            Nodes.Add(cdcName);
            Nodes.Add(dataNs);
        }
        /// <summary>
        /// 생성자 간략화목적.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// The attribute set is the same in every edition, so nothing is rebuilt when the edition
        /// changes.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
        #endregion
    }
}

/*
 * Builds the analogue setting group as a tree of data attributes. The constructor first creates
 * every attribute, with this object as parent and a functional constraint set on each. Init then
 * calls InitNodes, which clears Nodes and refills it in a fixed order; that Nodes list is the tree
 * shown to the user. Because InitNodes clears before adding, calling it again rebuilds the tree
 * without duplicates. The three EX attributes always stay in the tree, but each is marked
 * unavailable unless the base flag IsExCDC or IsExData is set.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class AnalogueSettingGroup : CDC
    {
        #region Declaring Members
        /// <summary>
        /// The class code this object reports is ASG.
        /// </summary>
        public override tCDCEnum cdc => tCDCEnum.ASG;

        #region SP
        /// <summary>
        /// setMag exists three times, once each for SP, SG and SE, and all three copies share the
        /// name "setMag".
        /// </summary>
        public AnalogueValue SP_setMag { get; set; }
        #endregion

        #region SG
        /// <summary>
        /// SG
        /// </summary>
        public AnalogueValue SG_setMag { get; set; }
        #endregion

        #region SE
        /// <summary>
        /// SE
        /// </summary>
        public AnalogueValue SE_setMag { get; set; }
        #endregion

        #region CF
        /// <summary>
        /// units, sVC, minVal, maxVal and stepSize are all created under CF and all carry the dchg
        /// flag.
        /// </summary>
        public Unit units { get; set; }
        public ScaledValueConfig sVC { get; set; }
        public AnalogueValue minVal { get; set; }
        public AnalogueValue maxVal { get; set; }
        public AnalogueValue stepSize { get; set; }
        #endregion

        #region DC
        /// <summary>
        /// d and dU are optional DC attributes and carry no trigger flag.
        /// </summary>
        public DA_VISIBLE_STRING d { get; set; }
        public DA_UNICODE_STRING dU { get; set; }
        #endregion

        #region DataAttribute
        #region EX
        /// <summary>
        /// cdcNs and cdcName follow IsExCDC, while dataNs follows IsExData.
        /// </summary>
        public DA_VISIBLE_STRING cdcNs { get; set; }
        public DA_VISIBLE_STRING cdcName { get; set; }
        public DA_VISIBLE_STRING dataNs { get; set; }
        #endregion
        #endregion
        #endregion

        public AnalogueSettingGroup(ModelNode parentNode, string name) : this(parentNode, name, false, false)
        {

        }
        public AnalogueSettingGroup(ModelNode parentNode, string name, bool mandatory) : this(parentNode, name, mandatory, false)
        {

        }
        public AnalogueSettingGroup(ModelNode parentNode, string name, bool mandatory, bool isExLN) : base(parentNode, name, mandatory)
        {
            // This is the only constructor here that stores isExLN; the two shorter overloads pass
            // false.
            this.IsExLN = isExLN;
            // Of the three setMag copies, only the SP one is flagged dchg; the SG and SE copies
            // are created without it.
            SP_setMag = new AnalogueValue(this, TypeFunctionalConstrain.SP, "setMag", true) { dchg = true };

            SG_setMag = new AnalogueValue(this, TypeFunctionalConstrain.SG, "setMag", true);

            SE_setMag = new AnalogueValue(this, TypeFunctionalConstrain.SE, "setMag", true);

            units = new Unit(this, TypeFunctionalConstrain.CF, "units") { dchg = true };
            sVC = new ScaledValueConfig(this, TypeFunctionalConstrain.CF, "sVC") { dchg = true };
            minVal = new AnalogueValue(this, TypeFunctionalConstrain.CF, "minVal") { dchg = true };
            maxVal = new AnalogueValue(this, TypeFunctionalConstrain.CF, "maxVal") { dchg = true };
            stepSize = new AnalogueValue(this, TypeFunctionalConstrain.CF, "stepSize") { dchg = true };

            d = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.DC, "d");
            dU = new DA_UNICODE_STRING(this, TypeFunctionalConstrain.DC, "dU");

            cdcNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcNs");
            cdcName = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "cdcName");
            // dataNs is the only mandatory EX attribute; cdcNs and cdcName are optional.
            dataNs = new DA_VISIBLE_STRING(this, TypeFunctionalConstrain.EX, "dataNs", true);
            // Init must run last, because InitNodes reads cdcNs and the other properties first and
            // would throw on any that are still null.
            Init();
        }
        /// <summary>
        /// 트리에 아이템 넣기/지우기 이것만 사용.
        /// </summary>
        public override void InitNodes()
        {
            // Availability is set before the rebuild, so the flags are already in place when the
            // nodes are added back. Unavailable attributes are flagged, not left out.
            cdcNs.IsUnAvailable = !IsExCDC;
            cdcName.IsUnAvailable = !IsExCDC;
            dataNs.IsUnAvailable = !IsExData;
            // Thirteen children are added, in the same order as the declarations.
            Nodes.Clear();
            Nodes.Add(SP_setMag);
            Nodes.Add(SG_setMag);
            Nodes.Add(SE_setMag);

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
        }
        /// <summary>
        /// 생성자 간략화목적.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// The node list does not depend on Edition, so an edition change leaves this tree as it
        /// is.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
    }
}

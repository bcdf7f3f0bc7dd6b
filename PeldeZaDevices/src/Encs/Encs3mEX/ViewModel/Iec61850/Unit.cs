/*
 * Builds a unit subtree with the mandatory SIUnit and the optional multiplier, both sharing the
 * parent's functional constraint. The constructor creates them, then Init lists them through
 * InitNodes, and the layout does not depend on Edition.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class Unit : Iec61850DataObject
    {
        #region Mag Members

        public DA_Unit_SIUnit SIUnit { get; set; }
        public DA_Unit_multiplier multiplier { get; set; }
        #endregion

        #region Excution Class

        public Unit(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {

        }
        public Unit(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // SIUnit is the mandatory child.
            SIUnit = new DA_Unit_SIUnit(this, fc, "SIUnit", true);
            // multiplier is optional but is still always listed in the tree.
            multiplier = new DA_Unit_multiplier(this, fc, "multiplier");
            Init();
        }
        #endregion

        #region Methods

        /// <summary>
        /// 트리에 아이템 넣기/지우기 이것만 사용.
        /// </summary>
        public void InitNodes()
        {
            // Clearing first means repeated calls leave exactly two children.
            Nodes.Clear();
            Nodes.Add(SIUnit);
            Nodes.Add(multiplier);
        }
        /// <summary>
        /// 생성자 간략화목적.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// The layout is fixed, so an edition change does nothing here.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
        #endregion
    }
}

/*
 * Builds a scaled value configuration subtree with two mandatory float children, scaleFactor and
 * offset, both sharing the parent's functional constraint. The constructor creates them, then Init
 * lists them through InitNodes, and the layout does not depend on Edition.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class ScaledValueConfig : Iec61850DataObject
    {
        #region mag Members
        public DA_FLOAT32 scaleFactor { get; set; }
        public DA_FLOAT32 offset { get; set; }

        #endregion

        public ScaledValueConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }
        public ScaledValueConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Both children are mandatory and share this node's constraint.
            scaleFactor = new DA_FLOAT32(this, fc, "scaleFactor", true);
            offset = new DA_FLOAT32(this, fc, "offset", true);
            Init();
        }

        #region Methods

        /// <summary>
        /// 트리에 아이템 넣기/지우기 이것만 사용.
        /// </summary>
        public void InitNodes()
        {
            // Clearing before adding keeps the list at exactly two children on every call.
            Nodes.Clear();
            Nodes.Add(scaleFactor);
            Nodes.Add(offset);
        }
        /// <summary>
        /// 생성자 간략화목적.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// The layout is fixed, so this does nothing.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
        #endregion
    }
}

/*
 * Builds an originator subtree with two mandatory children, orCat and orIdent. Both children
 * inherit the parent's functional constraint, so one Originator can sit under SP or MX unchanged.
 * The constructor creates the children, then Init calls InitNodes, which clears Nodes and adds
 * them in that order.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class Originator : Iec61850DataObject
    {
        #region Members
        public DA_Originator_orCat orCat { get; set; }
        /// <summary>
        /// The property type is DA_OCTET_STRING, but the constructor assigns a
        /// DA_Originator_orIdent instance.
        /// </summary>
        public DA_OCTET_STRING orIdent { get; set; }
        #endregion

        #region Method Class
        public Originator(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {

        }
        public Originator(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // Passing fc down means a constraint given to the parent flows to every leaf.
            this.orCat = new DA_Originator_orCat(this, fc, "orCat", true);
            this.orIdent = new DA_Originator_orIdent(this, fc, "orIdent", true);
            Init();
        }
        #endregion

        #region Methods

        /// <summary>
        /// 트리에 아이템 넣기/지우기 이것만 사용.
        /// </summary>
        public void InitNodes()
        {
            Nodes.Clear();
            Nodes.Add(orCat);
            Nodes.Add(orIdent);
        }
        /// <summary>
        /// 생성자 간략화목적.
        /// </summary>
        public void Init()
        {
            InitNodes();
        }
        /// <summary>
        /// The children do not depend on Edition, so this does nothing.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
        }
        #endregion
    }
}

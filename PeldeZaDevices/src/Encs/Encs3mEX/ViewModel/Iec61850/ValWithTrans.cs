/*
 * Builds a value-with-transient subtree: a mandatory posVal and an optional boolean transInd, both
 * sharing the parent's functional constraint. The constructor creates them, then Init lists them
 * through InitNodes, and the layout does not depend on Edition.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class ValWithTrans : Iec61850DataObject
    {
        #region mag Members

        public DA_ValWithTrans_posVal posVal { get; set; }
        public DA_BOOLEAN transInd { get; set; }

        #endregion

        public ValWithTrans(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }
        public ValWithTrans(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // posVal is the mandatory child.
            posVal = new DA_ValWithTrans_posVal(this, fc, "posVal", true);
            // transInd is optional but is still always listed.
            transInd = new DA_BOOLEAN(this, fc, "transInd");
            Init();
        }

        #region Methods

        /// <summary>
        /// 트리에 아이템 넣기/지우기 이것만 사용.
        /// </summary>
        public void InitNodes()
        {
            // Clearing first keeps the list at two children on every rebuild.
            Nodes.Clear();
            Nodes.Add(posVal);
            Nodes.Add(transInd);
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

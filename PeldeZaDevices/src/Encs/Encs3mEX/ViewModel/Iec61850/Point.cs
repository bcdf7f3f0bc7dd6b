/*
 * Builds a point subtree of float coordinates whose size depends on Edition. All three coordinates
 * are created up front, sharing the parent's functional constraint. InitNodes lists xVal and yVal
 * for edition 1, and adds zVal for every other edition. UpdateEditionCurrentNode calls InitNodes
 * again, so an edition change shows or hides zVal in place.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class Point : Iec61850DataObject
    {
        #region point Members
        public DA_FLOAT32 xVal { get; set; }
        public DA_FLOAT32 yVal { get; set; }
        public DA_FLOAT32 zVal { get; set; }

        #endregion

        #region Execution Class
        public Point(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {

        }
        public Point(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
            // xVal and yVal are mandatory in both layouts.
            xVal = new DA_FLOAT32(this, fc, "xVal", true);
            yVal = new DA_FLOAT32(this, fc, "yVal", true);
            // zVal is optional, and it is created even for edition 1 so that a later edition
            // switch only has to re-list it.
            zVal = new DA_FLOAT32(this, fc, "zVal"); // ed2
            Init();
        }
        #endregion

        #region Methods

        /// <summary>
        /// 트리에 아이템 넣기/지우기 이것만 사용.
        /// </summary>
        public void InitNodes()
        {
            // Clearing first keeps repeated rebuilds from adding duplicate children.
            Nodes.Clear();
            // edition1 gives two children; edition2_0 and any other value give three.
            switch (Edition)
            {
                case EditionEnum.edition1:
                    Nodes.Add(xVal);
                    Nodes.Add(yVal);
                    break;
                case EditionEnum.edition2_0:
                default:
                    Nodes.Add(xVal);
                    Nodes.Add(yVal);
                    Nodes.Add(zVal);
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
        /// This re-runs the edition switch so the child list follows the current Edition.
        /// </summary>
        public override void UpdateEditionCurrentNode()
        {
            InitNodes();
        }
        #endregion
    }
}

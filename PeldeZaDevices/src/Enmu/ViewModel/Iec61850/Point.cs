/*
 * Describes a point as two mandatory 32-bit floats, xVal and yVal. Both are created with the
 * functional constraint this node received, so the pair shares one constraint.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// 坐标点
    /// </summary>
    public class Point : Iec61850DataObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public Point(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public Point(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // xVal is added before yVal, so the children appear in x, y order within Nodes.
            Nodes.Add(new DA_FLOAT32(this, fc, "xVal", true));
            Nodes.Add(new DA_FLOAT32(this, fc, "yVal", true));
        }
    }
}

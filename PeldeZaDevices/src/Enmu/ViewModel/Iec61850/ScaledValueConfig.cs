/*
 * Holds a scaling setting as two mandatory 32-bit floats, scaleFactor and offset, created in that
 * order with the functional constraint passed to this node.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// APC adds this as the optional CF child sVC, so both floats take the CF constraint there.
    /// </summary>
    public class ScaledValueConfig : Iec61850DataObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public ScaledValueConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public ScaledValueConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            Nodes.Add(new DA_FLOAT32(this, fc, "scaleFactor", true));
            Nodes.Add(new DA_FLOAT32(this, fc, "offset", true));
        }
    }
}

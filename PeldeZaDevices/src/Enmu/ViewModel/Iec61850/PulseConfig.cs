/*
 * Holds a pulse setting as four mandatory children under the functional constraint passed in: a
 * cmdQual of its own DA_PulseConfig_cmdQual type and three 32-bit values, onDur, offDur and
 * numPls.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// 脉冲配置
    /// </summary>
    public class PulseConfig : Iec61850DataObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public PulseConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public PulseConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            Nodes.Add(new DA_PulseConfig_cmdQual(this, fc, "cmdQual", true));
            // onDur, offDur and numPls share the DA_INT32U type and are added in that order after
            // cmdQual.
            Nodes.Add(new DA_INT32U(this, fc, "onDur", true));
            Nodes.Add(new DA_INT32U(this, fc, "offDur", true));
            Nodes.Add(new DA_INT32U(this, fc, "numPls", true));
        }
    }
}

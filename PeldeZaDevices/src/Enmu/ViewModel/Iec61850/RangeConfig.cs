/*
 * Holds a range setting as six mandatory AnalogueValue children, added in this order: hhLim, hLim,
 * lLim, llLim, min and max. Each is built with the constraint this node received.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// 范围配置
    /// </summary>
    public class RangeConfig : Iec61850DataObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public RangeConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public RangeConfig(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // Each limit is a full AnalogueValue, so the six bring their own i and f children, 12
            // leaves in all. Only f is enabled at first, and each one refuses through
            // IsAllowEnable to disable its last enabled form.
            Nodes.Add(new AnalogueValue(this, fc, "hhLim", true));
            Nodes.Add(new AnalogueValue(this, fc, "hLim", true));
            Nodes.Add(new AnalogueValue(this, fc, "lLim", true));
            Nodes.Add(new AnalogueValue(this, fc, "llLim", true));
            Nodes.Add(new AnalogueValue(this, fc, "min", true));
            Nodes.Add(new AnalogueValue(this, fc, "max", true));
        }
    }
}

/*
 * Holds an analogue value as two alternative children, an integer i and a float f, both under the
 * functional constraint passed in. IsAllowEnable keeps the last enabled form from being switched
 * off.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using System.Collections.Generic;
    using System.Linq;
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    /// <summary>
    /// AnalogueValue 值
    /// </summary>
    public class AnalogueValue : Iec61850DataObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public AnalogueValue(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public AnalogueValue(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            :base(parentNode, fc, name, mandatory)
        {
            Nodes.Add(new DA_INT32(this, fc, "i"));
            // f starts enabled and i does not, so on creation f is the only enabled child.
            Nodes.Add(new DA_FLOAT32(this, fc, "f")
            {
                Enable = true,
            });
        }

        /// <summary>
        /// 是否允许禁止
        /// </summary>
        /// <param name="node">对应节点</param>
        /// <param name="value">节点值</param>
        /// <returns>是否允许禁止</returns>
        public override bool IsAllowEnable(ModelNode node, bool value)
        {
            List<ModelNode> enableNodes = Nodes.Where(n => n.Enable).ToList();
            // Refuses only when all three hold: exactly one child is enabled, that child is node,
            // and value is false. From the start state (only f enabled), disabling f returns
            // false, while disabling or enabling i returns true. Once both are enabled, disabling
            // either returns true because the count is 2.
            if (enableNodes.Count == 1 && enableNodes.IndexOf(node) >= 0 && !value)
            {
                return false;
            }

            return true;
        }
    }
}

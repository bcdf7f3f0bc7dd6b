/*
 * Describes a vector as two AnalogueValue children under the constraint passed in: a mandatory mag
 * and an optional ang.
 */
namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    using Es.Devices.Common.Protocols.Iec61850.Scl2007;

    public class Vector : Iec61850DataObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        public Vector(ModelNode parentNode, TypeFunctionalConstrain fc, string name)
            : this(parentNode, fc, name, false)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="mandatory">必选</param>
        public Vector(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory)
            : base(parentNode, fc, name, mandatory)
        {
            // Because both are AnalogueValue, each brings its own i and f children, with only f
            // enabled at first.
            Nodes.Add(new AnalogueValue(this, fc, "mag", true));
            Nodes.Add(new AnalogueValue(this, fc, "ang"));
        }
    }
}

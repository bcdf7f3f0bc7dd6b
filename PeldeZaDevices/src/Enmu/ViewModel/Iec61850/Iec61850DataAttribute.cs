using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// A data attribute (DA) of the tree: a mapping node with its basic type.
    /// </summary>
    public class Iec61850DataAttribute : MappingNode
    {
        public override TypeNode Type => TypeNode.Iec61850DataAttribute;

        /// <summary>
        /// The basic type of the attribute in the SCL data type templates.
        /// </summary>
        public virtual tBasicTypeEnum bType => default(tBasicTypeEnum);

        /// <summary>
        /// The functional constraint is shown only where the parent has none: "[ST] stVal".
        /// </summary>
        public override string DisplayName => TypeFC != TypeFunctionalConstrain.None && (ParentNode == null || ParentNode.TypeFC == TypeFunctionalConstrain.None) ? $"[{TypeFC}] {Name}" : Name;

        public Iec61850DataAttribute(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public Iec61850DataAttribute(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
        }
    }
}

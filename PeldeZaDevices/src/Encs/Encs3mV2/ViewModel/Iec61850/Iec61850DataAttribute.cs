namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Data attribute (DA) node: holds a value of the model.
    /// </summary>
    public class Iec61850DataAttribute : MappingNode
    {
        public override TypeNode Type => TypeNode.Iec61850DataAttribute;

        /// <summary>
        /// The functional-constraint prefix is shown only when this attribute has one and its
        /// parent has none, e.g. "[ST] stVal".
        /// </summary>
        public override string DisplayName => TypeFC != TypeFunctionalConstrain.None && ParentNode.TypeFC == TypeFunctionalConstrain.None ? $"[{TypeFC}] {Name}" : Name;

        public Iec61850DataAttribute(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public Iec61850DataAttribute(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
        }
    }
}

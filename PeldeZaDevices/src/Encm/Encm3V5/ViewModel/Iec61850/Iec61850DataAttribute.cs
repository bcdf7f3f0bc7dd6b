namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Атрибут данных (DA)
    /// </summary>
    public class Iec61850DataAttribute : MappingNode
    {
        public override TypeNode Type => TypeNode.Iec61850DataAttribute;

        /// <summary>
        /// The functional constraint is shown only where the parent has none, e.g. "[ST] stVal".
        /// </summary>
        public override string DisplayName => TypeFC != TypeFunctionalConstrain.None && ParentNode != null && ParentNode.TypeFC == TypeFunctionalConstrain.None ? $"[{TypeFC}] {Name}" : Name;

        public Iec61850DataAttribute(ModelNode parentNode, TypeFunctionalConstrain fc, string name) : this(parentNode, fc, name, false)
        {
        }

        public Iec61850DataAttribute(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
        }
    }
}

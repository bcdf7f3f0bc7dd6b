/*
 * Base class for data attribute nodes: it fixes the node Type and builds the display name, and the
 * DA_* classes override bType, DataType or both on top of it.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// Iec DataAttribute -> Da
    /// DA 节点，存取值
    /// </summary>
    public class Iec61850DataAttribute : MappingNode
    {   
        public override TypeNode Type => TypeNode.Iec61850DataAttribute;

        /// <summary>
        /// The FC prefix appears only when this node has an FC and its parent has none, so an FC
        /// already shown on the parent isn't repeated; a DA named q in that case shows
        /// "[&lt;FC&gt;] q".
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

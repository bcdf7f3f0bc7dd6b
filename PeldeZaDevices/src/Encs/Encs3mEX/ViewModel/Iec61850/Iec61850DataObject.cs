using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    /// <summary>
    /// A data object (DO) or a constructed attribute of the tree.
    /// </summary>
    public class Iec61850DataObject : ModelNode
    {
        public override TypeNode Type => TypeNode.Iec61850DataObject;

        public Iec61850DataObject(ModelNode parentNode, string name) : this(parentNode, name, false)
        {
        }

        public Iec61850DataObject(ModelNode parentNode, string name, bool mandatory) : this(parentNode, TypeFunctionalConstrain.None, name, mandatory)
        {
        }

        public Iec61850DataObject(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory) : base(parentNode, fc, name, mandatory)
        {
        }

        /// <summary>
        /// The name without its instance number: "AnIn" for AnIn3.
        /// </summary>
        public string BaseName => Name?.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');

        /// <summary>
        /// Numbered objects carry their Index in the name (AnIn1); the others keep their name.
        /// </summary>
        public override string Name
        {
            get { return Index > 0 ? base.Name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9') + Index : base.Name; }
            set { base.Name = value; }
        }
    }
}

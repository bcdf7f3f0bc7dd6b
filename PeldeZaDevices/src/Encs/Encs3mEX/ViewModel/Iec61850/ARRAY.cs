/*
 * A tree node for an array data object; construction leaves it with a single child element.
 */
using System.Collections.ObjectModel;
using Es.Devices.Common.Protocols.Iec61850.Scl2007;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850
{
    public class ARRAY : Iec61850DataObject
    {
        private ObservableCollection<ModelNode> array { get; set; }
        public ARRAY(ModelNode parentNode, TypeFunctionalConstrain fc, string name, bool mandatory = false) : base(parentNode, name, mandatory)
        {
            // The child is named after the current node count, so with an empty Nodes list it is
            // "[0]".
            Nodes.Add(new ModelNode(this, $"[{Nodes.Count}]", true));
        }

        public void Add(int count)
        {

        }
    }
}

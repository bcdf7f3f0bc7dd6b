// Stand-in for EnsCommon.ContextMenuItem of the maker's shared library (not shipped): one entry of
// a context menu built in code (the device tree, the device and channel tables): its header, the
// command it runs (none for a submenu) and its sub-items.
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace EnsCommon
{
    public class ContextMenuItem
    {
        public ContextMenuItem(string header)
            : this(header, null)
        {
        }

        public ContextMenuItem(string header, ICommand command)
        {
            Header = header;
            Command = command;
            Items = new ObservableCollection<ContextMenuItem>();
        }

        public string Header { get; set; }

        public ICommand Command { get; set; }

        public ObservableCollection<ContextMenuItem> Items { get; }

        public override string ToString()
        {
            return Header;
        }
    }
}

// Stand-in for the maker's logic editor control (Es.Devices.Common.Forms.LogicEditor), a WPF editor
// of logic schemes that no registry serves. It is a plain control that holds what it is given.
using System.Windows.Controls;

namespace Es.Devices.Common.Forms
{
    public class LogicEditor : Control
    {
    }
}

using System.Windows.Controls;

namespace PeldeZa.Devices.WpfUserControls.Flasher
{
    /// <summary>
    /// Serial port settings of an IEC 101 controller, bound to the controller it shows.
    /// </summary>
    public partial class Iec101ConnectionPanel : UserControl
    {
        public Iec101ConnectionPanel()
        {
            InitializeComponent();
        }
    }
}

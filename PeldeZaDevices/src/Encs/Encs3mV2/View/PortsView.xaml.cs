using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Ports panel of the device; its DataContext is the device's view model.
    /// </summary>
    public partial class PortsView : UserControl
    {
        public PortsView()
        {
            InitializeComponent();
        }
    }
}

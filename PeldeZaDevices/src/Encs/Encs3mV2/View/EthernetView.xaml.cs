using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Network panel of the device; its DataContext is the device's view model.
    /// </summary>
    public partial class EthernetView : UserControl
    {
        public EthernetView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Polled devices panel; it works on the device's Devices section.
    /// </summary>
    public partial class DevicesView : UserControl
    {
        public DevicesView(Encs3mV2ViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel.Devices;
        }
    }
}

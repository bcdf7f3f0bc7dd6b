using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// IEC 61850 panel of the device; its DataContext is the device's view model.
    /// </summary>
    public partial class Iec61850View : UserControl
    {
        public Iec61850View(Encs3mV2ViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}

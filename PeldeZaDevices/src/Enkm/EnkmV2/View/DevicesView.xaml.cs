using System.Windows.Controls;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    /// <summary>
    /// The polled devices page of the EnkmV2 tree.
    /// </summary>
    public partial class DevicesView : UserControl
    {
        public DevicesView(EnkmV2ViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel.Devices;
        }
    }
}

using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3m.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3m.View
{
    /// <summary>
    /// The IEDs node of an ENCS-3M: the polled devices and, under them, the addressing of their
    /// parameters on each channel.
    /// </summary>
    public partial class DevicesTableView : UserControl
    {
        public DevicesTableView(Encs3mViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel.Devices;
            AddressingView.Init(viewModel);
        }
    }
}

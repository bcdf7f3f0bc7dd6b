using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The UDP polling ports of the controller, one per LAN.
    /// </summary>
    public class UdpPorts : NotifyPropertyChanged
    {
        private readonly EnmuViewModel _viewModel;

        public UdpPorts(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            ListUdpPorts = new ObservableCollection<UdpPort>();
        }

        public ObservableCollection<UdpPort> ListUdpPorts { get; set; }

        public void UpdateVersion()
        {
            foreach (var port in ListUdpPorts)
            {
                port.UpdateName();
                port.UpdateVisibility();
            }
        }
    }
}

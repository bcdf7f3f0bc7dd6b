using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Список портов UdpPort
    /// </summary>
    public class UdpPorts : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        public ObservableCollection<UdpPort> ListUdpPorts { get; set; }

        public UdpPorts(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            ListUdpPorts = new ObservableCollection<UdpPort>();
        }
    }
}

using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Список портов UdpSnmpPort
    /// </summary>
    public class UdpSnmpPorts : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        public ObservableCollection<UdpSnmpPort> ListUdpSnmpPorts { get; set; }

        public UdpSnmpPorts(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            ListUdpSnmpPorts = new ObservableCollection<UdpSnmpPort>();
        }
    }
}

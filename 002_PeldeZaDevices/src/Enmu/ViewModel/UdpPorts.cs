using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class UdpPorts : NotifyPropertyChanged
    {
        public UdpPorts(EnmuViewModel viewModel) { }
    }
}

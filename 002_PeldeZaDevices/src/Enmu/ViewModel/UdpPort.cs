using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class UdpPort : NotifyPropertyChanged
    {
        public UdpPort(EnmuViewModel viewModel) { }
    }
}

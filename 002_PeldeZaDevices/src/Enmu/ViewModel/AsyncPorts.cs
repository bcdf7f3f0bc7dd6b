using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class AsyncPorts : NotifyPropertyChanged
    {
        public AsyncPorts(EnmuViewModel viewModel) { }
    }
}

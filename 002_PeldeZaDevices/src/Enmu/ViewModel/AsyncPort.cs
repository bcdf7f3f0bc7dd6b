using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class AsyncPort : NotifyPropertyChanged
    {
        public AsyncPort(EnmuViewModel viewModel) { }
    }
}

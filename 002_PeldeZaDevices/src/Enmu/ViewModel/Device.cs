using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Device : NotifyPropertyChanged
    {
        protected EnmuViewModel _viewModel;
        public Device(EnmuViewModel viewModel) { _viewModel = viewModel; }
    }
}

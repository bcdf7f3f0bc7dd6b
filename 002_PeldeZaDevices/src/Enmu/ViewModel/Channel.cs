using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Channel : NotifyPropertyChanged
    {
        protected EnmuViewModel _viewModel;
        public Channel(EnmuViewModel viewModel) { _viewModel = viewModel; }
    }
}

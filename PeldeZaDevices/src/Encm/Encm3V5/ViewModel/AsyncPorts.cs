using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Последовательные порты устройства
    /// </summary>
    public class AsyncPorts : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        public ObservableCollection<AsyncPort> ListAsyncPorts { get; set; }

        public AsyncPorts(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            ListAsyncPorts = new ObservableCollection<AsyncPort>();
        }
    }
}

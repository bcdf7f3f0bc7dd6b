using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The serial ports of the controller.
    /// </summary>
    public class AsyncPorts : NotifyPropertyChanged
    {
        private readonly EnmuViewModel _viewModel;

        public AsyncPorts(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            ListAsyncPorts = new ObservableCollection<AsyncPort>();
        }

        public ObservableCollection<AsyncPort> ListAsyncPorts { get; set; }

        public void UpdateVersion()
        {
            foreach (var port in ListAsyncPorts)
                port.UpdateVersion();
        }
    }
}

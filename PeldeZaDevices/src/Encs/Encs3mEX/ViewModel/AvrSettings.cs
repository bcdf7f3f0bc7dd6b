using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Automatic reserve switching (AVR): the TS inputs it watches and the TU commands it gives.
    /// </summary>
    public class AvrSettings : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public AvrSettings(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            ListTsAvr = new ObservableCollection<TsAvr>();
            ListTuAvr = new ObservableCollection<TuAvr>();
        }

        public ObservableCollection<TsAvr> ListTsAvr { get; set; }

        public ObservableCollection<TuAvr> ListTuAvr { get; set; }

        /// <summary>
        /// After the devices changed: each entry offers the devices that now have its signals.
        /// </summary>
        public void UpdateAvr()
        {
            if (!Encs3mEXFeatures.AvrAvailabilityForDevice(_viewModel))
                return;
            foreach (var item in ListTsAvr)
                item.UpdateDeviceList();
            foreach (var item in ListTuAvr)
                item.UpdateDeviceList();
        }

        public void UpdateVersion()
        {
            UpdateAvr();
        }
    }
}

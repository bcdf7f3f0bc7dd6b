/*
 * Holds the TsAvr and TuAvr entries of a device view model and, when the feature check on that
 * view model passes, tells each entry to refresh its device list.
 */
using EnsCommon;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class AvrSettings : NotifyPropertyChanged
    {
        public Encs3mV2ViewModel _viewModel { get; set; }
        public ObservableCollection<TsAvr> ListTsAvr { get; set; }
        public ObservableCollection<TuAvr> ListTuAvr { get; set; }
        /// <summary>
        /// Both lists must already be assigned whenever this runs with the feature check passing;
        /// when the check fails, nothing is refreshed.
        /// </summary>
        public void UpdateAvr()
        {
            if (Encs3mV2Features.AvrAvailabilityForDevice(_viewModel))
            {
                foreach (TsAvr item in ListTsAvr)
                {
                    item.UpdateDeviceList();
                }

                foreach (TuAvr item in ListTuAvr)
                {
                    item.UpdateDeviceList();
                }
            }
        }

        public AvrSettings(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        public void UpdateVersion()
        {
            
        }
    }
}

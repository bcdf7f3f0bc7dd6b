/*
 * Holds the TsAvr and TuAvr entries for one EnmuViewModel. UpdateAvr tells each entry to re-query
 * its device and signal lists, but only when EnmuFeatures reports the feature available for that
 * view model.
 */
using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class AvrSettings : NotifyPropertyChanged
    {
        public EnmuViewModel _viewModel { get; set; }

        public ObservableCollection<TsAvr> ListTsAvr { get; set; }
        public ObservableCollection<TuAvr> ListTuAvr { get; set; }

        /// <summary>
        /// The constructor does not create ListTsAvr or ListTuAvr, so both must be assigned before
        /// this runs with the feature available.
        /// </summary>
        public void UpdateAvr()
        {
            if (EnmuFeatures.AvrAvailabilityForDevice(_viewModel))
            {
                foreach (TsAvr tsAvr in ListTsAvr)
                {
                    tsAvr.UpdateDeviceList();
                }
                foreach (TuAvr tuAvr in ListTuAvr)
                {
                    tuAvr.UpdateDeviceList();
                }
            }
        }

        public AvrSettings(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public void UpdateVersion()
        { 
        }
    }
}

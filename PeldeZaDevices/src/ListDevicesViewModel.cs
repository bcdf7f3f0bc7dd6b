/*
 * Holds the observable collection of device view models, starting empty, that list views can bind
 * to and track adds and removals.
 */
using PeldeZa.Devices;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices
{
    public class ListDevicesViewModel
    {
        private ObservableCollection<DeviceViewModel> _devices;
        public ObservableCollection<DeviceViewModel> Devices
        {
            get { return _devices; }
            set { _devices = value; }
        }

        public ListDevicesViewModel()
        {
            _devices = new ObservableCollection<DeviceViewModel>();
        }
    }
}

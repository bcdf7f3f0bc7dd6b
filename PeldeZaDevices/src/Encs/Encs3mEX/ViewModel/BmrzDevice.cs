/*
 * Describes a MODBUS-polled device that turns off reserving and groups and hides the
 * disable-polling-status and timeout-after-receive settings.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class BmrzDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Bmrz;

        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;

        public override bool ReservingIsAvailable => false;
        public override Visibility DisableTsOprosaVisibility => Visibility.Collapsed;
        public override Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;
        public override bool IsHasGroups => false;

        public BmrzDevice(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // The list starts empty, so Init runs on no entries and the device has no parameters
            // unless something else fills them.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
            };
            Init();
        }
    }
}

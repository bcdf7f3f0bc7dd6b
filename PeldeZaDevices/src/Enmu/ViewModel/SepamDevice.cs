/*
 * Describes a Sepam device polled over MODBUS that starts with an empty parameter list, hides the
 * reserving, poll-state-disable and post-receive timeout settings, and reports no groups.
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class SepamDevice : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Sepam; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.MODBUS; } }

        public override System.Windows.Visibility ReservingVisibility { get { return System.Windows.Visibility.Collapsed; } }

        public override System.Windows.Visibility DisableTsOprosaVisibility { get { return System.Windows.Visibility.Collapsed; } }

        public override System.Windows.Visibility TimeoutAfterReceiveVisibility { get { return System.Windows.Visibility.Collapsed; } }

        public override bool IsHasGroups => false;

        public SepamDevice(EnmuViewModel viewModel) : base(viewModel)
        {
            // Unlike the FT3 devices, no poll-state TS entry is added here, so the list is empty
            // when Init runs.
            Parameters = new ObservableCollection<ParameterAddress>();
            Init();
        }
    }

}

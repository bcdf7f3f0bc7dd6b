/*
 * Describes the Bmrz device for the view with fixed values only: MODBUS protocol, the Bmrz type,
 * no groups, and the reserving, state-polling and receive-timeout settings hidden.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    // Устройство Бмрз
    public class BmrzDevice : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Bmrz; } }
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.MODBUS; } }
        public override Visibility ReservingVisibility { get { return Visibility.Collapsed; } }
        public override Visibility DisableTsOprosaVisibility { get { return Visibility.Collapsed; } }
        public override Visibility TimeoutAfterReceiveVisibility { get { return Visibility.Collapsed; } }
        public override bool IsHasGroups { get { return false; } }
        public BmrzDevice(EnmuViewModel viewModel) : base(viewModel)
        {
            // The list starts empty and nothing is appended before Init(), unlike the two internal
            // device classes, which fill theirs first.
            Parameters = new ObservableCollection<ParameterAddress>();

            Init();
        }
    }
}

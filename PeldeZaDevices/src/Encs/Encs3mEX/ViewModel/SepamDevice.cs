/*
 * Describes a Sepam device polled over Modbus. It offers no reserving and no groups, and it hides
 * the options for disabling TS polling and for the timeout after receive.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class SepamDevice : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Sepam; } }
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.MODBUS; } }
        public override bool ReservingIsAvailable { get { return false; } }
        public override System.Windows.Visibility DisableTsOprosaVisibility { get { return System.Windows.Visibility.Collapsed; } }
        public override System.Windows.Visibility TimeoutAfterReceiveVisibility { get { return System.Windows.Visibility.Collapsed; } }
        public override bool IsHasGroups => false;

        public SepamDevice(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // Parameters gets an empty collection before Init runs, and this constructor adds no
            // rows to it.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>();
            Init();
        }
    }
}

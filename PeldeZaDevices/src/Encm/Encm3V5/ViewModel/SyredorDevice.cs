/*
 * Describes a Modbus-polled device that hides the reserving, disable-TS-polling and
 * timeout-after-receive settings, reports no groups and adds no settings of its own.
 */
using System.Windows;


namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class SyredorDevice : Device
    {
        #region override properties

        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.SyredorDevice; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.MODBUS; }
        }

        public override Visibility ReservingVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public override Visibility DisableTsOprosaVisibility
        {
            get { return Visibility.Collapsed; }
        }

        public override Visibility TimeoutAfterReceiveVisibility
        {
            get { return Visibility.Collapsed; }
        }

        /// <summary>
        /// Returning false marks this device as one that does not use groups.
        /// </summary>
        public override bool IsHasGroups
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// The parameter list starts as an empty collection, and Init runs only after it has been
        /// assigned.
        /// </summary>
        public SyredorDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>();
            Init();
        }
    }
}

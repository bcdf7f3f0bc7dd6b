/*
 * Ms1202Device defines a polled device with a constant device type and the FT3 protocol, and a
 * fixed list of points built in its constructor. The base Init is called only after Parameters is
 * assigned, so any change to the point list belongs before that call.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Устройство типа "МС1202"
    /// </summary>
    public class Ms1202Device : Device
    {
        /// <summary>
        /// Constant, so every instance reports Ms1202 whatever view model it was given.
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ms1202; }
        }

        /// <summary>
        /// Also constant, and independent of the parameter list built below.
        /// </summary>
        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        /// <summary>
        /// Each point receives this device as owner and the same view model passed to the base
        /// constructor.
        /// </summary>
        public Ms1202Device(Encm3V5ViewModel viewModel) 
            : base(viewModel)
        {
            // Fixed set: the TS-state point and eight TS inputs, numbered 01..08.
            Parameters = new ObservableCollection<ParameterAddress>
                {
                    new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                    new ParameterAddressTs(string.Format("{0} 01", Localization.Ts), this, viewModel),
                    new ParameterAddressTs(string.Format("{0} 02", Localization.Ts), this, viewModel),
                    new ParameterAddressTs(string.Format("{0} 03", Localization.Ts), this, viewModel),
                    new ParameterAddressTs(string.Format("{0} 04", Localization.Ts), this, viewModel),
                    new ParameterAddressTs(string.Format("{0} 05", Localization.Ts), this, viewModel),
                    new ParameterAddressTs(string.Format("{0} 06", Localization.Ts), this, viewModel),
                    new ParameterAddressTs(string.Format("{0} 07", Localization.Ts), this, viewModel),
                    new ParameterAddressTs(string.Format("{0} 08", Localization.Ts), this, viewModel)
                };
            // Init runs after all nine points are added.
            Init();
        }
    }
}

/*
 * Describes the FT3-polled Ms1202 device, whose parameters are eight numbered Ts inputs followed
 * by one Ts state entry.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class Ms1202Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1202; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// Each input label is the localized Ts name with a two-digit suffix, for example "05" for
        /// the fifth entry. The state entry is appended after the eight numbered inputs, and Init
        /// runs only after the whole list is assigned.
        /// </summary>
        public Ms1202Device(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
			{
                new ParameterAddress(string.Format("{0} 01", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 02", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 03", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 04", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 05", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 06", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 07", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(string.Format("{0} 08", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, viewModel)
                };
            Init();
        }
    }
}

/*
 * Describes the FT3-polled Ms1218 device, whose parameters are four temperature Ti entries
 * followed by one Ts state entry.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class Ms1218Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1218; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// The temperature labels use single-digit suffixes 1 to 4, unlike the two-digit suffixes
        /// on the Ts and Tu labels in the other devices. Init runs once the list is assigned.
        /// </summary>
        public Ms1218Device(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
			{
				new ParameterAddress(string.Format("{0} 1", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(string.Format("{0} 2", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(string.Format("{0} 3", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(string.Format("{0} 4", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, viewModel),
			};
            Init();
        }
    }
}

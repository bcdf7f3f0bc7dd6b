/*
 * Describes the FT3-polled Ms1220 device. Its parameter list, built before Init runs, holds one Ti
 * entry labelled with the device's localized name, followed by one Ts state entry.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class Ms1220Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1220; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        public Ms1220Device(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
			{
				new ParameterAddress(Localization.Ms1220, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, viewModel),
			};
            Init();
        }
    }
}

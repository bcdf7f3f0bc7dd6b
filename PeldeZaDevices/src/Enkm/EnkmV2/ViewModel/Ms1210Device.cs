/*
 * Describes the FT3-polled Ms1210 device. Its parameter list, built before Init runs, holds one
 * analog-input Ti entry followed by one Ts state entry.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class Ms1210Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1210; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        public Ms1210Device(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
			{
				new ParameterAddress(Localization.AnalogInput, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.Ts, this, viewModel),
			};
            Init();
        }
    }
}

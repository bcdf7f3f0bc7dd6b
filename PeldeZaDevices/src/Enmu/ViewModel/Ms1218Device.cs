/*
 * Describes an Ms1218 device polled over FT3 with a poll-state TS and four TI temperature
 * channels, listed before the base Init runs.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Ms1218Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1218; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        public Ms1218Device(EnmuViewModel viewModel) : base(viewModel)
        {
            // Temperatures are numbered 1 to 4 without zero padding and sit at indexes 1 to 4,
            // after the poll-state entry at index 0.
            Parameters = new ObservableCollection<ParameterAddress>
            {
               new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
               new ParameterAddress($"{Localization.Temperature} 1", ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress($"{Localization.Temperature} 2", ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress($"{Localization.Temperature} 3", ParameterTypeEnum.Ti, this, viewModel),
               new ParameterAddress($"{Localization.Temperature} 4", ParameterTypeEnum.Ti, this, viewModel)
            };

            Init();
        }
    }
}

/*
 * Describes an Ms1210 device polled over FT3 with two parameters, the poll-state TS and a single
 * TI analog input, set before the base Init runs.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Ms1210Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1210; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        public Ms1210Device(EnmuViewModel viewModel) : base(viewModel)
        {
            // Poll state is at index 0 and the analog input at index 1.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.AnalogInput, ParameterTypeEnum.Ti, this, viewModel)
            };

            Init();
        }
    }

}

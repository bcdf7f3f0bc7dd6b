/*
 * Describes an Ms1220 device polled over FT3 with a poll-state TS and one TI parameter, listed
 * before the base Init runs.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Ms1220Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1220; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        public Ms1220Device(EnmuViewModel viewModel) : base(viewModel)
        {
            // The TI entry takes its label from the Ms1220 localization string.
            Parameters = new ObservableCollection<ParameterAddress>
            {
               new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
               new ParameterAddress(Localization.Ms1220, ParameterTypeEnum.Ti, this, viewModel)
            };
            Init();
        }
    }
}

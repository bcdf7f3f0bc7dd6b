/*
 * Describes an Ms1202 device polled over FT3 whose parameter list is a poll-state TS followed by
 * eight TS inputs numbered 01 to 08; the base Init runs once the list is built.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;
using System.Windows;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Ms1202Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1202; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        public Ms1202Device(EnmuViewModel viewModel) : base(viewModel)
        {
            // The poll-state entry sits at index 0 and the inputs follow in numeric order, so each
            // input's index in Parameters equals its number, for example Ts 05 at index 5.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 01", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 02", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 03", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 04", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 05", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 06", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 07", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 08", ParameterTypeEnum.Ts, this, viewModel)
            };

            Init();
        }
    }
}

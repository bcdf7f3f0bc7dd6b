/*
 * Models an Ms1210 device polled over FT3. Its fixed parameter list has a status entry and one
 * analog-input TI value.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Device for Ms1210, with no configurable signal counts.
    /// </summary>
    public class Ms1210Device : Device
    {
        /// <summary>
        /// Тип опрашиваемого устройства
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1210; } }

        /// <summary>
        /// Протокол опрашиваемого устройства
        /// </summary>
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// Builds the two-entry list, then calls Init.
        /// </summary>
        public Ms1210Device(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.AnalogInput, ParameterTypeEnum.Ti, this, viewModel)
            };

            // Init follows list construction.
            Init();
        }
    }
}

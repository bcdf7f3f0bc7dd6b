/*
 * Models an Ms1218 device polled over FT3. It exposes a polling-status TS entry and four
 * temperature TI values in a fixed order. The constructor assigns that list and then calls Init.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Описывает ПУ Ms1218
    /// </summary>
    public class Ms1218Device : Device
    {
        /// <summary>
        /// Тип опрашиваемого устройства
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1218; } }

        /// <summary>
        /// Протокол опрашиваемого устройства
        /// </summary>
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// Builds the five-entry list.
        /// </summary>
        public Ms1218Device(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // Temperature entries are named by the localized label plus a single-digit index, 1 to
            // 4, unlike the zero-padded names used by the Ms1201 and Ms1202 devices.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(String.Format("{0} 1", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(String.Format("{0} 2", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(String.Format("{0} 3", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(String.Format("{0} 4", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel)
            };

            // Init runs once the list is complete.
            Init();
        }
    }
}

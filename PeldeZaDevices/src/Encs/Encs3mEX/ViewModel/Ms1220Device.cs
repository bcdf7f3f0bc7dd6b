/*
 * Models an Ms1220 device polled over FT3. Its fixed parameter list holds a status entry and a
 * single TI value labelled with the localized Ms1220 name.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Описывает ПУ Ms1220
    /// </summary>
    public class Ms1220Device : Device
    {
        /// <summary>
        /// Тип опрашиваемого устройства
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1220; } }

        /// <summary>
        /// Протокол опрашиваемого устройства
        /// </summary>
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// Builds the two-entry list, then calls Init.
        /// </summary>
        public Ms1220Device(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // The TI entry takes its display name from the localized Ms1220 string rather than a
            // generic measurement label.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.Ms1220, ParameterTypeEnum.Ti, this, viewModel),
            };

            // Init is called only after Parameters is assigned.
            Init();
        }
    }
}

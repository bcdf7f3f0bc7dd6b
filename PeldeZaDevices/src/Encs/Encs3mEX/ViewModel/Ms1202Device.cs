/*
 * Models an Ms1202 device polled over FT3, with a fixed list of a status entry and eight TS
 * signals. The constructor builds that list in order and then calls Init, so the device offers no
 * count settings and always carries exactly these nine entries.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Описывает ПУ Ms1202
    /// </summary>
    public class Ms1202Device : Device
    {
        /// <summary>
        /// Тип опрашиваемого устройства
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1202; } }

        /// <summary>
        /// Протокол опрашиваемого устройства
        /// </summary>
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// Builds the fixed list of nine entries: status first, then TS inputs.
        /// </summary>
        public Ms1202Device(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // Each TS entry is named by the localized TS label plus a two-digit index, from "01"
            // to "08"; list position matches that index, offset by the status entry at position
            // zero.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(String.Format("{0} 01", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(String.Format("{0} 02", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(String.Format("{0} 03", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(String.Format("{0} 04", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(String.Format("{0} 05", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(String.Format("{0} 06", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(String.Format("{0} 07", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(String.Format("{0} 08", Localization.Ts), ParameterTypeEnum.Ts, this, viewModel)
            };
            // Called after the list exists, as in the other fixed-list devices.
            Init();
        }
    }
}

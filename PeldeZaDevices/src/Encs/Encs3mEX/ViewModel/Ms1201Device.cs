/*
 * Models an Ms1201 device polled over FT3. It has a fixed parameter list: a polling-status TS
 * entry followed by three double-TU entries.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Описывает ПУ Ms1201
    /// </summary>
    public class Ms1201Device : Device
    {
        /// <summary>
        /// Тип опрашиваемого устройства
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1201; } }

        /// <summary>
        /// Протокол опрашиваемого устройства
        /// </summary>
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// Takes no count settings; the list below is the whole parameter set.
        /// </summary>
        public Ms1201Device(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // The TU entries use ParameterAddressTuDouble and are named by the localized TU label
            // plus a two-digit index, from "01" to "03".
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddressTuDouble(String.Format("{0} 01", Localization.Tu), this, viewModel),
                new ParameterAddressTuDouble(String.Format("{0} 02", Localization.Tu), this, viewModel),
                new ParameterAddressTuDouble(String.Format("{0} 03", Localization.Tu), this, viewModel)
            };

            // Init is called only after Parameters is assigned.
            Init();
        }
    }
}

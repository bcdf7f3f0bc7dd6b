/*
 * Describes a DO key device with a fixed parameter set and no polling protocol. The constructor
 * builds the whole list up front instead of deriving it from counts. The list holds one
 * polling-state entry, sixteen TS channels, one TI for the current DO priority and one TU for key
 * capture, 19 in all. Init then runs, and TS polling is disabled.
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Устройство ключ ДО
    /// </summary>
    public class KeyDODevice : Device
    {
        /// <summary>
        /// Тип устройства
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.KeyDO;

        /// <summary>
        /// Протокол опроса
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.None;

        public KeyDODevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // The order is fixed: polling state first, then channels 01 to 16 with a two-digit
            // number appended to the localized channel word, then the priority TI and the TU built
            // through Encs3mV2Features.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.Channel + " 01", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 02", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 03", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 04", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 05", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 06", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 07", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 08", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 09", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 10", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 11", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 12", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 13", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 14", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 15", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Channel + " 16", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.CurrentDoPriority, ParameterTypeEnum.Ti, this, viewModel),
                Encs3mV2Features.DeviceCreateParameterTu(viewModel, Localization.KeyCapture, this)
            };

            // Init is called once the full list is assigned.
            Init();
            // This is set after Init, so it stands whatever Init assigns to the flag.
            DisableTsOprosa = true;
        }

        /// <summary>
        /// Копирует из устройства специфичные параметры
        /// </summary>
        /// <param name="device"></param>
        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException when the source is another device type, and no
            // settings are copied beyond that.
            var dev = (KeyDODevice)device;
        }
    }
}

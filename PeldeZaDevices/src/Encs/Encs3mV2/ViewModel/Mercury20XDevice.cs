/*
 * Describes a device polled over CE850M with a numeric address that can be edited either as
 * decimal or as hexadecimal text. Both string forms read and write the single uint Address, and
 * each setter raises change notifications for both forms so the two stay in step. The constructor
 * fills Parameters with a polling-state entry, seven instantaneous values, and total plus four
 * tariff readings for both active and reactive energy, then calls Init. UpdateVersion refreshes
 * only the frequency-precision visibility.
 */
using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Класс устройства Mercury 20X
    /// </summary>
    public class Mercury20XDevice : Device
    {
        #region Тип, протокол
        /// <see cref="Device.Type"/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Mercury20X;

        /// <see cref="Device.Protocol"/>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.CE850M;
        #endregion

        #region Адрес
        /// <summary>
        /// Адрес устройства
        /// </summary>
        public uint Address { get; set; }

        /// <see cref="Device.DeviceAddressString"/>
        public override string DeviceAddressString
        {
            // The decimal text is just Address formatted with default culture formatting, for
            // example 17 gives "17".
            get => $"{Address}";
            set
            {
                // The decimal text is converted by the validator, with the current Address passed
                // as the second argument. Both the decimal and the hex properties are then
                // notified, because both are computed from Address.
                Address = InputValueValidator.ConvertToUint32Valid(value, Address);
                OnPropertyChanged(nameof(DeviceAddressString));
                OnPropertyChanged(nameof(DeviceAddressHexString));
            }
        }

        /// <see cref="Device.DeviceAddressHexString"/>
        public override string DeviceAddressHexString
        {
            // Address is formatted as uppercase hex, padded to at least two digits and wrapped in
            // "0x…h". For example, 10 gives "0x0Ah" and 300 gives "0x12Ch", since padding never
            // truncates.
            get => $"0x{$"{Address:X}".PadLeft(2, '0')}h";
            set
            {
                // The hex text goes through the hex validator with the current Address passed
                // along. The same pair of notifications follows as in the decimal setter.
                Address = InputValueValidator.ConvertToUint32HexValid(value, Address);
                OnPropertyChanged(nameof(DeviceAddressString));
                OnPropertyChanged(nameof(DeviceAddressHexString));
            }
        }
        #endregion

        /// <summary>
        /// Конструктор класса устройства меркурий 20Х
        /// </summary>
        public Mercury20XDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Параметры устройства
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new(Localization.TsState,
                    ParameterTypeEnum.TsOprosa, this, viewModel),

                new("U",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("I",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("P",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("Q",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("cos",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("S",
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.Frequency,
                    ParameterTypeEnum.Ti, this, viewModel),

                new("W∙h " + Localization.TotalShort,
                    ParameterTypeEnum.Ti, this, viewModel),
                new("W∙h 1 " + Localization.Tariff,
                    ParameterTypeEnum.Ti, this, viewModel),
                new("W∙h 2 " + Localization.Tariff,
                    ParameterTypeEnum.Ti, this, viewModel),
                new("W∙h 3 " + Localization.Tariff,
                    ParameterTypeEnum.Ti, this, viewModel),
                new("W∙h 4 " + Localization.Tariff,
                    ParameterTypeEnum.Ti, this, viewModel),

                new("var∙h " + Localization.TotalShort,
                    ParameterTypeEnum.Ti, this, viewModel),
                new("var∙h 1 " + Localization.Tariff,
                    ParameterTypeEnum.Ti, this, viewModel),
                new("var∙h 2 " + Localization.Tariff,
                    ParameterTypeEnum.Ti, this, viewModel),
                new("var∙h 3 " + Localization.Tariff,
                    ParameterTypeEnum.Ti, this, viewModel),
                new("var∙h 4 " + Localization.Tariff,
                    ParameterTypeEnum.Ti, this, viewModel),
            };
            // Init is called after all 18 entries are in the collection.
            Init();
        }

        #region Работа с устройством
        /// <see cref="Device.UpdateVersion"/>
        public override void UpdateVersion()
        {
            // Only the frequency-precision visibility is re-announced. No parameter or address is
            // touched when the version changes.
            OnPropertyChanged(nameof(FreqTwoSignAfterDotVisibility));
        }

        /// <see cref="Device.CopySpecific(Device)"/>
        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException for a source of any other device type.
            var copyDevice = (Mercury20XDevice)device;
        }
        #endregion
    }
}

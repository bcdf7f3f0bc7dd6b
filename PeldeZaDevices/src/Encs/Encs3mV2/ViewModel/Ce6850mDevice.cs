/*
 * Describes a device polled over the CE850M protocol that has no numeric address. It shows a
 * free-text address field of up to 20 characters and a note field instead. The constructor fills
 * Parameters with a polling-state entry and 29 measured values: frequency, per-phase currents,
 * phase and line voltages, active, reactive and apparent power, power factors and import/export
 * energy. It then calls Init and only afterwards resets the text address. CopySpecific only checks
 * the type of the source device.
 */
using System.Collections.ObjectModel;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Класс устройства Цэ6850м
    /// </summary>
    public class Ce6850mDevice : Device
    {
        #region Тип, протокол
        /// <see cref="Device.Type"/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Ce6850m;

        /// <see cref="Device.Protocol"/>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.CE850M;

        /// <see cref="Device.IsHasAddress"/>
        public override bool IsHasAddress => false;
        #endregion

        #region Адрес и видимость в интерфейсе
        /// <see cref="Device.addressASCIIVisibility"/>
        public override Visibility addressASCIIVisibility => Visibility.Visible;

        /// <summary>
        /// Backing store for the text address, set to an empty string at the end of the
        /// constructor.
        /// </summary>
        private string _addressASCII;
        /// <summary>
        /// Строка адреса устройства
        /// </summary>
        public string AddressASCII
        {
            get => _addressASCII;
            // The setter truncates input longer than 20 characters to its first 20. For example, a
            // 25-character string keeps characters 0–19, while a 20-character string is stored
            // unchanged. The value's Length is read, so the setter is meant for non-null strings.
            set { _addressASCII = value.Length > 20 ? _addressASCII = value.Substring(0, 20) : value; }
        }
        #endregion

        #region Видимость полей интерфейса
        /// <see cref="Device.noteFieldVisibility"/>
        public override Visibility noteFieldVisibility => Visibility.Visible;

        /// <summary>
        /// Строка, содержащая пояснения по маркировке колоннок связанных с: адресом и коэффициентом
        /// </summary>
        public string NoteField => Localization.Ce6850mNote;
        #endregion

        /// <summary>
        /// Конструктор класса устройства Цэ6850м
        /// </summary>
        public Ce6850mDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Параметры устройства
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new(Localization.TsState,
                    ParameterTypeEnum.TsOprosa, this, viewModel),

                new(Localization.FrequencyWithUnitHz,
                    ParameterTypeEnum.Ti, this, viewModel),

                new("Ia, A",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("Ib, A",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("Ic, A",
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.VoltagePhaseAWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.VoltagePhaseBWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.VoltagePhaseCWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.VoltageLineABWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.VoltageLineBCWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.VoltageLineCAWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.ActivePowerPhaseA + ", " + Localization.UnitkW,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ActivePowerPhaseB + ", " + Localization.UnitkW,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ActivePowerPhaseC + ", " + Localization.UnitkW,
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.ReactivePowerPhaseA + ", " + Localization.Unitkvar,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ReactivePowerPhaseB + ", " + Localization.Unitkvar,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ReactivePowerPhaseC + ", " + Localization.Unitkvar,
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.ApparentPowerPhaseAWithUnitVa,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ApparentPowerPhaseBWithUnitVa,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ApparentPowerPhaseCWithUnitVa,
                    ParameterTypeEnum.Ti, this, viewModel),

                new("cos a",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("cos b",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("cos c",
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.ActiveEnergyImportWithUnitKVarH,
                    ParameterTypeEnum.Ti, this, viewModel),
                 new(Localization.ActiveEnergyExportWithUnitKVarH,
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.ReactiveEnergyImportWithUnitKVarH,
                    ParameterTypeEnum.Ti, this, viewModel),
                 new(Localization.ReactiveEnergyExportWithUnitKVarH,
                    ParameterTypeEnum.Ti, this, viewModel),
            };
            // Init is called once the parameter list is fully built.
            Init();

            // The text address is set after Init, so the device ends construction with an empty
            // address whatever the earlier steps did. A zero-length string passes the length check
            // unchanged.
            AddressASCII = "";
        }

        #region Работа с устройством
        /// <see cref="Device.CopySpecific(Device)"/>
        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException unless the source is also a Ce6850mDevice, so
            // callers must copy only between devices of this type.
            var copyDevice = (Ce6850mDevice)device;
        }
        #endregion
    }
}

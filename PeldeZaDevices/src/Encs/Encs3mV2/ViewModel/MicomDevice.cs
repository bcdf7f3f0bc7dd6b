/*
 * Describes a MODBUS-polled device whose constructor fills Parameters with a polling-state entry
 * followed by 41 measured values. These are four meter readings, then total and per-phase active,
 * reactive and apparent power, average and per-phase currents, voltages and cos values, frequency
 * and power factors, neutral current, phase angles and line voltages. Init runs after the list is
 * built. UpdateVersion only refreshes the frequency-precision visibility, and CopySpecific only
 * checks that the source is the same type.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// Класс устройства Микомов
    /// </summary>
    public class MicomDevice : Device
    {
        #region Тип, протокол
        /// <see cref="Device.Type"/>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Micom;

        /// <see cref="Device.Protocol"/>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.MODBUS;
        #endregion

        /// <summary>
        /// Конструктор класса устройства Микомов
        /// </summary>
        public MicomDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Параметры устройства
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new(Localization.TsState,
                    ParameterTypeEnum.TsOprosa, this, viewModel),

                new(Localization.Meter,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.Meter,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.Meter,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.Meter,
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.ActivePowerTotalWithUnitW,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ActivePowerPhaseAWithUnitW,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ActivePowerPhaseBWithUnitW,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ActivePowerPhaseCWithUnitW,
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.ReactivePowerTotalWithUnitVar,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ReactivePowerPhaseAWithUnitVar,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ReactivePowerPhaseBWithUnitVar,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ReactivePowerPhaseCWithUnitVar,
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.CurrentAverageWithUnitA,
                    ParameterTypeEnum.Ti, this, viewModel),
                new("Ia, A",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("Ib, A",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("Ic, A",
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.VoltagePhaseAverageWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.VoltagePhaseAWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.VoltagePhaseBWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.VoltagePhaseCWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.ApparentPowerTotalWithUnitVa,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ApparentPowerPhaseAWithUnitVa,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ApparentPowerPhaseBWithUnitVa,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ApparentPowerPhaseCWithUnitVa,
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.CosinusAverage,
                    ParameterTypeEnum.Ti, this, viewModel),
                new("cos a",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("cos b",
                    ParameterTypeEnum.Ti, this, viewModel),
                new("cos c",
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.FrequencyWithUnitHz,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.TotPF,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.PFphsA,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.PFphsB,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.PFphsC,
                    ParameterTypeEnum.Ti, this, viewModel),

                new("IN",
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.ABangle,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.BCangle,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.CAangle,
                    ParameterTypeEnum.Ti, this, viewModel),

                new(Localization.VoltageLineAverageWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.VoltageLineABWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.VoltageLineCAWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),
                new(Localization.VoltageLineBCWithUnitV,
                    ParameterTypeEnum.Ti, this, viewModel),
            };
            // Init is called with all 42 entries present. Four of them share the same Meter label
            // and line voltages come in the order AB, CA, BC, so an entry is identified by its
            // position in the list rather than by its name.
            Init();
        }

        #region Работа с устройством
        /// <see cref="Device.UpdateVersion"/>
        public override void UpdateVersion()
        {
            // Only the frequency-precision visibility is re-announced when the version changes.
            OnPropertyChanged(nameof(FreqTwoSignAfterDotVisibility));
        }

        /// <see cref="Device.CopySpecific(Device)"/>
        public override void CopySpecific(Device device)
        {
            // The cast throws InvalidCastException unless the source device is a MicomDevice.
            var copyDevice = (MicomDevice)device;
        }
        #endregion
    }
}

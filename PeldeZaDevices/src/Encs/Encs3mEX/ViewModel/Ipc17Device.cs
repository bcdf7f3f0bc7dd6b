/*
 * Describes a device polled over FT3 with a fixed point set: one poll-state entry, eight TS
 * points, twenty-two TI measurements and one double TU. The set is built once in the constructor
 * and never rebuilt. Three option flags each occupy a whole byte of Password, bytes 0 to 2.
 * CopySpecific carries the two filter flags over from another device of the same type.
 */
using System;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Windows;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// Устройство ИПЦ-1-7
    /// </summary>
    public class Ipc17Device : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Ipc17;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;

        #region Комментарии

        public override Visibility FilterAmpVoltVisibility => Visibility.Visible;
        /// <summary>
        /// Использовать фильтр на ля выборки среднего значения напряжения и тока при приращении более 6.25%
        /// </summary>
        public bool FilterAmpVolt
        {
            // Any nonzero byte reads as true, while the setter writes only 1 or 0. For example, a
            // stored 0x05 reads as true and becomes 1 once it is set to true again.
            get => Convert.ToBoolean(Password[0]);
            set
            {
                Password[0] = Convert.ToByte(value);
                OnPropertyChanged();
            }
        }
        
        public override Visibility FilterFreqVisibility => Visibility.Visible;
        /// <summary>
        /// Использовать фильтр на ля выборки среднего значения частоты при приращении более 0,05 Гц
        /// </summary>
        public bool FilterFreq
        {
            // Byte 1 of Password, with the same one-byte encoding as FilterAmpVolt.
            get => Convert.ToBoolean(Password[1]);
            set
            {
                Password[1] = Convert.ToByte(value);
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Encs3mEXFeatures decides this visibility from the view model and this device, so it can
        /// change while the device stays the same. UpdateVersion re-announces it.
        /// </summary>
        public override Visibility FreqTwoSignAfterDotVisibility => Encs3mEXFeatures.FreqTwoSignAfterDotVisibility(_viewModel, this);
        /// <summary>
        /// Два знака после запятой в значении частоты
        /// </summary>
        public bool FreqTwoSignAfterDot
        {
            // Byte 2 of Password, with the same encoding. CopySpecific does not copy this flag.
            get => Convert.ToBoolean(Password[2]);
            set
            {
                Password[2] = Convert.ToByte(value);
                OnPropertyChanged();
            }
        }

        #endregion
                
        public Ipc17Device(Encs3mEXViewModel viewModel) : base(viewModel)
        {
            // The order is fixed: the poll-state entry first, then TS 01 to 08, then the TI
            // measurements, then TU 01 last. Every entry is a ParameterAddress except the final
            // TU, which is a ParameterAddressTuDouble.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                
                new ParameterAddress($"{Localization.Ts} 01", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 02", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 03", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 04", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 05", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 06", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 07", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 08", ParameterTypeEnum.Ts, this, viewModel),
                
                new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.CurrentAverageWithUnitA, ParameterTypeEnum.Ti, this, viewModel),

                new ParameterAddressTuDouble($"{Localization.Tu} 01", this, viewModel),
            };
            // Init is called once Parameters holds all 32 entries.
            Init();
        }
        
        public override void UpdateVersion()
        {
            // Raises the notification so that bindings re-evaluate the feature-dependent
            // visibility.
            OnPropertyChanged(nameof(FreqTwoSignAfterDotVisibility));
        }
        
        public override void CopySpecific(Device device)
        {
            // Throws InvalidCastException if the source is not an Ipc17Device.
            var deviceTemp = (Ipc17Device) device;
            
            // The values are copied through the setters, so each write lands in this device's
            // Password and raises its change notification.
            FilterAmpVolt = deviceTemp.FilterAmpVolt;
            FilterFreq = deviceTemp.FilterFreq;
        }
    }
}

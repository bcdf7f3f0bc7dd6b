/*
 * Describes a fixed-layout FT3 device whose point list is built once in the constructor and never
 * rebuilt. Its three option flags, FilterAmpVolt, FilterFreq and FreqTwoSignAfterDot, have no
 * fields of their own. They are stored as bytes 0, 1 and 2 of the inherited Password, so reading,
 * setting or copying a flag reads or writes those bytes. Visibility overrides show the flags in
 * the UI, and the visibility of the third flag is decided by EnmuFeatures from the view model and
 * this device.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Ipc17Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ipc17; } }
        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }
        public override Visibility FilterAmpVoltVisibility => Visibility.Visible;
        /// <summary>
        /// Reads byte 0 of Password as a flag, where any nonzero byte is true; writing stores 1 for
        /// true and 0 for false. Password must hold at least three bytes for these three flag
        /// properties to work.
        /// </summary>
        public bool FilterAmpVolt
        {
            get
            {
                return Convert.ToBoolean(Password[0]);
            }
            set
            {
                Password[0] = Convert.ToByte(value); 
                OnPropertyChanged();
            }
        }

        public override Visibility FilterFreqVisibility => Visibility.Visible;
        /// <summary>
        /// Same byte-backed scheme as FilterAmpVolt, using byte 1 of Password.
        /// </summary>
        public bool FilterFreq
        {
            get
            {
                return Convert.ToBoolean(Password[1]);
            }
            set
            {
                Password[1] = Convert.ToByte(value);
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Unlike the other two flags, this visibility is computed by EnmuFeatures on every read,
        /// so UpdateVersion raises its change notification to make bindings recompute it.
        /// </summary>
        public override Visibility FreqTwoSignAfterDotVisibility => EnmuFeatures.FreqTwoSignAfterDotVisibility(_viewModel, this);
        /// <summary>
        /// Same byte-backed scheme, using byte 2 of Password.
        /// </summary>
        public bool FreqTwoSignAfterDot
        {
            get
            {
                return Convert.ToBoolean(Password[2]);
            }
            set
            {
                Password[2] = Convert.ToByte(value);
                OnPropertyChanged();
            }
        }
        public Ipc17Device(EnmuViewModel viewModel)
            : base(viewModel)
        {
            // Builds the full list once: the TsOprosa entry, 8 Ts points, 22 Ti measurements and
            // one ParameterAddressTuDouble entry, 32 entries in all. Nothing in this class adds or
            // removes entries later.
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
            Init();
        }
        public override void UpdateVersion()
        {
            OnPropertyChanged("FreqTwoSignAfterDotVisibility");
        }
        /// <summary>
        /// Copies the two filter flags through their setters, so bytes 0 and 1 of this device's
        /// Password are written and each change is announced. The cast throws InvalidCastException
        /// if device is not an Ipc17Device.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            var ipc17Device = (Ipc17Device)device;
            FilterAmpVolt = ipc17Device.FilterAmpVolt;
            FilterFreq = ipc17Device.FilterFreq;
        }
    }
}

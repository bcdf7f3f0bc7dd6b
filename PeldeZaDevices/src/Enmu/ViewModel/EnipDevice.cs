/*
 * Describes one polled Enip device for the Enmu view model. It fixes the device type and the FT3
 * protocol, and its constructor builds a fixed list of polled parameters. It also exposes two
 * option flags stored as bytes of the inherited Password. The flag setters write straight into
 * Password and then raise a property-changed notification, so bound views update. UpdateVersion
 * re-raises the frequency option's visibility, which EnmuFeatures computes from the view model and
 * this device. CopySpecific carries the amplitude/voltage filter flag over from another device.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The parameter layout is 1 TS state entry, 8 TS entries, 35 TI measurements and 2 double TU
    /// entries, 46 in all.
    /// </summary>
    public class EnipDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Enip;

        /// <summary>
        /// Type and protocol are fixed per class, so every instance reports Enip over FT3.
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;

        /// <summary>
        /// Always visible for this class, unlike FreqTwoSignAfterDotVisibility, which is computed
        /// on each read.
        /// </summary>
        public override Visibility FilterAmpVoltVisibility => Visibility.Visible;
        /// <summary>
        /// Kept in Password[0]. The getter treats any nonzero byte as true, and the setter stores 1
        /// for true and 0 for false. So a byte of 5 placed there shows as checked and becomes 1
        /// after the flag is set through this property. Password must already have an element at
        /// index 0, or indexing throws.
        /// </summary>
        public bool FilterAmpVolt
        {
            get => Convert.ToBoolean(Password[0]);
            set
            {
                Password[0] = Convert.ToByte(value);
                // Raised after the byte is written, so a binding that re-reads the flag gets the
                // stored value.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Decided by EnmuFeatures from the view model and this device and not cached here, so
        /// bindings only re-read it when UpdateVersion raises its change.
        /// </summary>
        public override Visibility FreqTwoSignAfterDotVisibility => EnmuFeatures.FreqTwoSignAfterDotVisibility(_viewModel, this);
        /// <summary>
        /// Same nonzero-is-true byte scheme as FilterAmpVolt, but in Password[2]; this class never
        /// reads or writes Password[1].
        /// </summary>
        public bool FreqTwoSignAfterDot
        {
            get => Convert.ToBoolean(Password[2]);
            set
            {
                Password[2] = Convert.ToByte(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Labels come from Localization resources, except the current, cosine and first-harmonic
        /// current entries, which use literal strings. TS labels are zero-padded, for example TS 01
        /// to TS 08.
        /// </summary>
        public EnipDevice(EnmuViewModel viewModel) : base(viewModel)
        {
            // The TI entries cover frequency, per-phase current, voltage, active and reactive
            // power, totals, import and export energies, averages, line voltages, per-phase and
            // average cosines, apparent powers and first-harmonic values. The TU entries fit in
            // this collection because ParameterAddressTuDouble must derive from ParameterAddress.
            // Every entry is tied to this device and the shared view model.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState,                                  ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress($"{Localization.Ts} 01",                               ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 02",                               ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 03",                               ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 04",                               ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 05",                               ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 06",                               ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 07",                               ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress($"{Localization.Ts} 08",                               ParameterTypeEnum.Ts,       this, viewModel),
                new ParameterAddress(Localization.FrequencyWithUnitHz,                      ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress($"Ia, A",                                              ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAWithUnitV,                   ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW,               ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar,           ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(string.Format("Ib, A"),                                ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotalWithUnitW,                ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseBWithUnitV,                   ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW,               ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar,           ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(string.Format("Ic, A"),                                ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseCWithUnitV,                   ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW,               ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar,           ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar,            ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyImportWithUnitVarH,           ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ActiveEnergyExportWithUnitVarH,           ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyImportWithUnitVarH,         ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ReactiveEnergyExportWithUnitVarH,         ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.VoltageLineAverageWithUnitV,              ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseAverageWithUnitV,             ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.CurrentAverageWithUnitA,                  ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.VoltageLineABWithUnitV,                   ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.VoltageLineCAWithUnitV,                   ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.VoltageLineBCWithUnitV,                   ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("cos a",                                               ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("cos b",                                               ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("cos c",                                               ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.CosinusAverage,                           ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa,            ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa,            ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa,            ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa,             ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Localization.VoltageFirstHarmonicWithUnitV,            ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("I1_, A",                                              ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddressTuDouble($"{Localization.Tu} 01",                       this, viewModel),
                new ParameterAddressTuDouble($"{Localization.Tu} 02",                       this, viewModel)
            };
            // Called only after Parameters is assigned, so Init works on the complete 46-entry
            // list.
            Init();
        }

        /// <summary>
        /// Only refreshes the computed visibility; the flag bytes in Password are left unchanged.
        /// </summary>
        public override void UpdateVersion()
        {
            OnPropertyChanged(nameof(FreqTwoSignAfterDotVisibility));                
        }

        /// <summary>
        /// The cast throws InvalidCastException when device is not an EnipDevice. FilterAmpVolt is
        /// copied through its setter, so this device's Password[0] becomes 0 or 1 and a change
        /// notification fires.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            var enipDevice = (EnipDevice)device;
            FilterAmpVolt = enipDevice.FilterAmpVolt;
        }
    }
}

/*
 * Models the Ipc17 measuring device for the Encs3mV2 view model, polled over FT3. It stores three
 * on/off options in the first three bytes of the inherited Password buffer. Each option is read
 * with Convert.ToBoolean, where any nonzero byte is true, and written with Convert.ToByte, which
 * gives 1 or 0. The constructor builds a fixed list of 32 parameters: the polling state, 8 Ts
 * inputs, 22 Ti measurements and one Tu output. UpdateVersion and CopySpecific let the view model
 * refresh the version-dependent visibility and copy the filter flags from another Ipc17Device.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Ipc17Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ipc17; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        /// <summary>
        /// Always visible for this device, so the FilterAmpVolt checkbox is always offered.
        /// </summary>
        public override Visibility FilterAmpVoltVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Password byte 0 holds this flag. Setting true stores 1, and false stores 0. The getter
        /// treats any nonzero byte as true, so a stored 5 still reads back as true. The change is
        /// raised by name so bindings update.
        /// </summary>
        public bool FilterAmpVolt
        {
            get { return Convert.ToBoolean(this.Password[0]); }
            set
            {
                this.Password[0] = Convert.ToByte(value);
                this.OnPropertyChanged("FilterAmpVolt");
            }
        }
        public override Visibility FilterFreqVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Password byte 1 holds this flag, with the same 0/1 encoding and nonzero-is-true reading
        /// as FilterAmpVolt.
        /// </summary>
        public bool FilterFreq
        {
            get { return Convert.ToBoolean(this.Password[1]); }
            set
            {
                this.Password[1] = Convert.ToByte(value);
                this.OnPropertyChanged("FilterFreq");
            }
        }

        /// <summary>
        /// Unlike the two filter visibilities, this one is not constant. Encs3mV2Features decides
        /// it from the view model and this device, which is why UpdateVersion re-raises it.
        /// </summary>
        public override Visibility FreqTwoSignAfterDotVisibility
        {
            get
            {
                return Encs3mV2Features.FreqTwoSignAfterDotVisibility(_viewModel,this);
            }
        }

        /// <summary>
        /// Password byte 2 holds this flag, encoded the same way as the other two options.
        /// </summary>
        public bool FreqTwoSignAfterDot
        {
            get { return Convert.ToBoolean(this.Password[2]); }
            set
            {
                this.Password[2] = Convert.ToByte(value);
                this.OnPropertyChanged("FreqTwoSignAfterDot");
            }
        }

        public Ipc17Device(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // The order fixes each entry's index in Parameters. The 22 Ti entries run from
            // frequency, through per-phase current, voltage and power, to totals, energies and
            // averages. Here the line-average voltage comes before the phase-average voltage. The
            // current labels "Ia, A", "Ib, A" and "Ic, A" are literal text and are not localized.
            // The single Tu entry is created through Encs3mV2Features.DeviceCreateParameterTu.
            this.Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "01", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "02", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "03", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "04", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "05", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "06", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "07", ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Localization.Ts + " " + "08", ParameterTypeEnum.Ts, this, viewModel),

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

                Encs3mV2Features.DeviceCreateParameterTu(viewModel, Localization.Tu + " " + "01", this)
            };

            // Called after Parameters is assigned, so the base initialization sees the complete
            // list.
            Init();
        }

        /// <summary>
        /// Only FreqTwoSignAfterDotVisibility depends on the view model, so it is the only property
        /// re-announced when the version changes.
        /// </summary>
        public override void UpdateVersion()
        {
            this.OnPropertyChanged("FreqTwoSignAfterDotVisibility");
        }

        /// <summary>
        /// The cast throws InvalidCastException unless the argument is an Ipc17Device. Copying goes
        /// through the property setters, so Password bytes 0 and 1 are written and change
        /// notifications fire for FilterAmpVolt and FilterFreq.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            var ipcDevice = (Ipc17Device)device;
            this.FilterAmpVolt=ipcDevice.FilterAmpVolt;
            this.FilterFreq=ipcDevice.FilterFreq;
        }
    }
}

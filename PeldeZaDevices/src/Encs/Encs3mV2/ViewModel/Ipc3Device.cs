/*
 * Models the Ipc3 measuring device for the Encs3mV2 view model, polled over FT3. Its members match
 * Ipc17Device. Three boolean options live in Password bytes 0 to 2, and the frequency-precision
 * visibility is computed from the view model, while the filter visibilities are always visible.
 * The constructor fills Parameters with 32 entries: the polling state, 8 Ts, 22 Ti and one Tu. The
 * Ti order differs from Ipc17Device only in that the phase-average voltage comes before the
 * line-average voltage. UpdateVersion re-raises the view-model-dependent visibility, and
 * CopySpecific takes the two filter flags from another Ipc3Device.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class Ipc3Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ipc3; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        /// <summary>
        /// Constant Visible, so the amplitude/voltage filter option is always shown for this
        /// device.
        /// </summary>
        public override Visibility FilterAmpVoltVisibility
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// Reads and writes Password byte 0. Convert.ToByte stores true as 1 and false as 0, and
        /// Convert.ToBoolean reads any nonzero byte as true.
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
        /// Backed by Password byte 1 with the same 0/1 encoding. Setting it raises FilterFreq so
        /// bound controls refresh.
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
        /// Delegates to Encs3mV2Features with the view model and this device, so the result can
        /// change when the view model changes. UpdateVersion exists to re-notify it.
        /// </summary>
        public override Visibility FreqTwoSignAfterDotVisibility
        {
            get
            {
                return Encs3mV2Features.FreqTwoSignAfterDotVisibility(_viewModel,this);
            }
        }
        /// <summary>
        /// Backed by Password byte 2. Writing true or false stores 1 or 0 and raises
        /// FreqTwoSignAfterDot.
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

        public Ipc3Device(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // Entry positions define indices in the ordered Parameters collection, so reordering
            // shifts every later entry. The two average-voltage rows are in the opposite order
            // from Ipc17Device. The labels "Ia, A", "Ib, A" and "Ic, A" are fixed text and are not
            // localized. The closing Tu entry comes from Encs3mV2Features.DeviceCreateParameterTu
            // rather than a direct ParameterAddress.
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
                new ParameterAddress(Localization.VoltagePhaseAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltageLineAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.CurrentAverageWithUnitA, ParameterTypeEnum.Ti, this, viewModel),

                Encs3mV2Features.DeviceCreateParameterTu(viewModel, Localization.Tu + " " + "01", this)
            };

            // Runs after Parameters exists, so the base class initializes against all 32 entries.
            Init();
        }

        /// <summary>
        /// Re-raises the one visibility that is computed from the view model.
        /// </summary>
        public override void UpdateVersion()
        {
            this.OnPropertyChanged("FreqTwoSignAfterDotVisibility");
        }

        /// <summary>
        /// Throws InvalidCastException if given any other Device subtype. Values are assigned
        /// through the setters, which write Password bytes 0 and 1 and raise their change
        /// notifications.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            var ipcDevice = (Ipc3Device)device;
            this.FilterAmpVolt=ipcDevice.FilterAmpVolt;
            this.FilterFreq=ipcDevice.FilterFreq;
        }
    }
}

/*
 * Describes the Ipc17 device for the EnkmV2 view model. It reports a fixed device type and the FT3
 * protocol, and it shows the additional-parameter setting and both filter settings. Its
 * constructor fills Parameters with a fixed list of 32 addresses before calling the base Init.
 * CopySpecific takes only the two filter values from another Ipc17Device, and UpdateVersion
 * changes nothing.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Parameter = PeldeZa.Properties.Localization;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    //====================================================================================
    // Устройство ипц17
    //====================================================================================
    public class Ipc17Device : Device
    {
        /// <summary>
        /// These are constant overrides, so every Ipc17 instance returns the same type and
        /// protocol. It also returns Visible for the additional-parameter, amplitude/voltage filter
        /// and frequency filter settings.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Ipc17;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;
        public override Visibility AdditionalParametersVisibility => Visibility.Visible;
        public override Visibility FilterAmpVoltVisibility => Visibility.Visible;
        public override Visibility FilterFreqVisibility => Visibility.Visible;

        public Ipc17Device(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            // The 32 entries come in this order: eight numbered Ts inputs, then 22 Ti
            // measurements, then TsState and one numbered Tu. The Ti block holds frequency,
            // per-phase current, voltage, active and reactive power, two totals, four energy
            // counters and three averages. Each entry is given this device and the view model.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new(Parameter.Ts + " 01", ParameterTypeEnum.Ts, this, viewModel),
                new(Parameter.Ts + " 02", ParameterTypeEnum.Ts, this, viewModel),
                new(Parameter.Ts + " 03", ParameterTypeEnum.Ts, this, viewModel),
                new(Parameter.Ts + " 04", ParameterTypeEnum.Ts, this, viewModel),
                new(Parameter.Ts + " 05", ParameterTypeEnum.Ts, this, viewModel),
                new(Parameter.Ts + " 06", ParameterTypeEnum.Ts, this, viewModel),
                new(Parameter.Ts + " 07", ParameterTypeEnum.Ts, this, viewModel),
                new(Parameter.Ts + " 08", ParameterTypeEnum.Ts, this, viewModel),
                new(Parameter.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
                new("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.VoltageLineAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.VoltagePhaseAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.CurrentAverageWithUnitA, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.TsState, ParameterTypeEnum.Ts, this, viewModel),
                new(Parameter.Tu + " 01", ParameterTypeEnum.Tu, this, viewModel)
            };
            // Init is called only after Parameters is assigned, so anything it does with the
            // parameters sees the full list.
            Init();
        }

        /// <summary>
        /// This override is empty, so a version change raises no property notifications for this
        /// device.
        /// </summary>
        public override void UpdateVersion()
        {
        }

        /// <summary>
        /// Copies only FilterAmpVolt and FilterFreq. The direct cast throws InvalidCastException if
        /// device is not an Ipc17Device. A null device passes the cast and then fails on the first
        /// property read.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            Ipc17Device other = (Ipc17Device)device;
            FilterAmpVolt = other.FilterAmpVolt;
            FilterFreq = other.FilterFreq;
        }
    }
}

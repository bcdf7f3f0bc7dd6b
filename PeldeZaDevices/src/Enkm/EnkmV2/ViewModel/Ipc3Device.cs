/*
 * Describes the Ipc3 device for the EnkmV2 view model. It fixes its device type and the FT3
 * protocol, and it shows the additional-parameter setting and both filter settings. The
 * constructor builds a fixed list of 32 parameter addresses and then calls the base Init.
 * CopySpecific carries over the two filter values from another Ipc3Device, and UpdateVersion does
 * nothing.
 */
using PeldeZa.Properties;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Parameter = PeldeZa.Properties.Localization;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    //====================================================================================
    // Устройство ипц3
    //====================================================================================
    public class Ipc3Device : Device
    {
        /// <summary>
        /// These are constant overrides: the same type and protocol for every instance, and Visible
        /// for the additional-parameter, amplitude/voltage filter and frequency filter settings.
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Ipc3;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;
        public override Visibility AdditionalParametersVisibility => Visibility.Visible;
        public override Visibility FilterAmpVoltVisibility => Visibility.Visible;
        public override Visibility FilterFreqVisibility => Visibility.Visible;

        public Ipc3Device(EnkmV2ViewModel viewModel) : base(viewModel)
        {
            // There are 32 entries: eight numbered Ts, then 22 Ti, then TsState and Tu 01. The two
            // average-voltage entries come phase average first and line average second, which is
            // the reverse of the Ipc17Device list.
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
                new(Parameter.VoltagePhaseAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.VoltageLineAverageWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.CurrentAverageWithUnitA, ParameterTypeEnum.Ti, this, viewModel),
                new(Parameter.TsState, ParameterTypeEnum.Ts, this, viewModel),
                new(Parameter.Tu + " 01", ParameterTypeEnum.Tu, this, viewModel)
            };
            // Init is called after Parameters is assigned, so it works on the complete list.
            Init();
        }

        /// <summary>
        /// This override is empty, so nothing is re-notified when the version changes.
        /// </summary>
        public override void UpdateVersion()
        {
        }

        /// <summary>
        /// Only the two filter settings are copied. The cast throws InvalidCastException if device
        /// is some other Device subtype.
        /// </summary>
        public override void CopySpecific(Device device)
        {
            Ipc3Device other = (Ipc3Device)device;
            FilterAmpVolt = other.FilterAmpVolt;
            FilterFreq = other.FilterFreq;
        }
    }
}

/*
 * Defines an FT3-polled device whose parameter list is fixed at construction. The list is one
 * polling-state Ts entry followed by Ti entries for measurements. The Ti entries are total and
 * per-phase active and reactive power, phase voltages and currents, per-phase cos values,
 * frequency, and imported and exported active and reactive energy. The class overrides only Type
 * and Protocol and leaves the rest of the behaviour to Device.
 */
namespace PeldeZa.Devices.Enmu.ViewModel
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using Properties;
    using Localization = PeldeZa.Properties.Localization;

    /// <summary>
    /// Unlike GooseDevice, no NumTs or NumTi override appears here, so the measurement set does not
    /// depend on user-entered counts.
    /// </summary>
    public class GranElectroDevice : Device
    {
        #region Device property
        /// <summary>
        /// Тип для этого устройства
        /// </summary>
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.GrandElectro;

        /// <summary>
        /// Протокол
        /// </summary>
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;

        #endregion

        public GranElectroDevice(EnmuViewModel viewModel)
            : base(viewModel)
        {
            // The list holds 23 entries: one TsOprosa entry and 22 Ti entries. The Ti entries are
            // 8 power, 3 voltage, 3 current, 3 cos, 1 frequency and 4 energy readings, in the
            // order written.
            Parameters = new ObservableCollection<ParameterAddress>
                        {
                            new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                            new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                            new ParameterAddress(Localization.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel)
                        };
            // Init is called only after Parameters has been assigned, the same order GooseDevice's
            // constructor follows.
            Init();
        }
    }
}

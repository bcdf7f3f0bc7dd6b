/*
 * Defines an FT3 polled device whose parameter set is fixed at construction. It holds one state
 * entry followed by a set list of analog readings: power totals and per-phase values, phase
 * voltages and currents, power factors, frequency and energy counters. Type and Protocol are
 * constants, and everything else comes from the base Device.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Unlike GooseDevice, it has no editable signal counts or subscription settings; only the
    /// parameter list and the two identity overrides are defined.
    /// </summary>
    public class GranElectroDevice : Device
    {
        #region Свойства
        /// <summary>
        /// Тип интерфейса 1 протокола FT3
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            // Constant pair with Protocol below: the GrandElectro device type is always polled
            // over FT3.
            get { return TypePollingDeviceEnum.GrandElectro; }
        }
        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }


        #endregion Свойства

        #region Конструктор

        public GranElectroDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            // Twenty-three entries: the first is the TsOprosa state, then 22 Ti readings; their
            // order is the list position, so inserting or reordering entries shifts every later
            // index. Current and cos labels are literals, while the rest come from Localization.
            Parameters = new ObservableCollection<ParameterAddress>
                                                             {new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
                                                              new ParameterAddress(Properties.Localization.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel)};
            // Called after Parameters is filled, so Init runs with the complete fixed list.
            Init();
        }
        #endregion Конструктор
    }
}

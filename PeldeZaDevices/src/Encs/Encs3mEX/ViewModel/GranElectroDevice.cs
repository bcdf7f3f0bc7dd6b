/*
 * Defines the GrandElectro device type, polled over the FT3 protocol. It has a fixed table of
 * twenty-three parameters: one poll-state entry followed by twenty-two Ti values, with no Ts or Tu
 * entries. It adds nothing else to Device, and Init runs once the table is built.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

using PeldeZa.Properties;

/// <summary>
/// Declares only the device type, the FT3 protocol and the parameter table.
/// </summary>
public class GranElectroDevice : Device
{
    public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.GrandElectro;
    public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;

    public GranElectroDevice(Encs3mEXViewModel viewModel) : base(viewModel)
    {
        // Ti entries run in this order: total then per-phase active power, the same for reactive
        // power, phase voltages, phase currents, per-phase cos, frequency, and four energy
        // counters. This order differs from EnipDevice's table for the same quantities.
        Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
        {
            new(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
            new(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            new("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
            new("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
            new("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
            new("cos a", ParameterTypeEnum.Ti, this, viewModel),
            new("cos b", ParameterTypeEnum.Ti, this, viewModel),
            new("cos c", ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ActiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ActiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactiveEnergyImportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
            new(Localization.ReactiveEnergyExportWithUnitVarH, ParameterTypeEnum.Ti, this, viewModel),
        };
        // Called once Parameters is assigned, so Init sees all twenty-three entries.
        Init();
    }
}

/*
 * Defines the view model for a device polled over the Mirtek protocol, with a fixed list of
 * parameter addresses. The list holds one entry typed TsOprosa, for poll state, followed by
 * measured values typed Ti: coefficients, total and per-phase powers, frequency, voltages,
 * currents, angles, cosines and a "t" entry. The constructor fills Parameters first, then calls
 * Init, then sets TimeBeforePoll.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    using System.Collections.ObjectModel;
    using Properties;

    /// <summary>
    /// Both Type and Protocol report Mirtek. The parameter list has no feature checks, so every
    /// view model gets the same set.
    /// </summary>
    public class MirtekDevice : Device
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.Mirtek;
        public override TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.Mirtek;

        public MirtekDevice(Encs3mV2ViewModel viewModel) : base(viewModel)
        {
            // The collection holds 28 entries: index 0 is the only TsOprosa entry, and indexes 1
            // to 27 are all Ti.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress("Ki", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ku", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ActivePowerTotal}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ReactivePowerTotal}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.FrequencyAbbreviation}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.CosinusAverage}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltagePhaseA}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltagePhaseB}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.VoltagePhaseC}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"Ia", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"Ib", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"Ic", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.Angle} Uab", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.Angle} Ubc", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"cos a", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"cos b", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"cos c", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ActivePowerPhaseA}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ActivePowerPhaseB}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ActivePowerPhaseC}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ReactivePowerPhaseA}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ReactivePowerPhaseB}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ReactivePowerPhaseC}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ApparentPowerPhaseA}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ApparentPowerPhaseB}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"{Localization.ApparentPowerPhaseC}", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress($"t", ParameterTypeEnum.Ti, this, viewModel),
            };
            // Init runs only after Parameters is assigned, so whatever it does with the collection
            // sees all 28 entries.
            Init();
            // This is set after Init returns, so a value of 3 replaces anything Init may have
            // assigned to TimeBeforePoll.
            TimeBeforePoll = 3;
        }
    }
}

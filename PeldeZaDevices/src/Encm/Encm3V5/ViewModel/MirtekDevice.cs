/*
 * Defines a device of the Mirtek type that also uses the Mirtek protocol. Its constructor builds a
 * fixed list of one TsOprosa state entry and twenty-seven Ti measurement entries, runs the base
 * Init on that list, and then sets a poll delay. Labels mix localized names from Localization with
 * literal text such as Ia or cos a.
 */
using System;
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class MirtekDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get => TypePollingDeviceEnum.Mirtek;
        }

        public override TypePollingProtocolEnum Protocol
        {
            get => TypePollingProtocolEnum.Mirtek;
        }

        public MirtekDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            // Per-phase values appear in a, b, c order within each group. The Angle labels join
            // the localized word with a literal pair, so Localization.Angle plus " Uab" gives that
            // word followed by a space and Uab.
            this.Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress("Ki", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ku", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerTotal, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerTotal, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.FrequencyAbbreviation, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.CosinusAverage, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseA, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseB, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.VoltagePhaseC, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ia", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.Angle + " Uab", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.Angle + " Ubc", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos a", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos b", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("cos c", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ActivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseA, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseB, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ReactivePowerPhaseC, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseA, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseB, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Localization.ApparentPowerPhaseC, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("t", ParameterTypeEnum.Ti, this, viewModel),
            };



            // Called only after Parameters holds all 28 entries.
            this.Init();

            // Assigned after Init, so 3 is the value the object holds when the constructor
            // returns, whatever Init may have set. In the code shown, this is the only device
            // class that changes TimeBeforePoll.
            this.TimeBeforePoll = 3;
        }
    }
}

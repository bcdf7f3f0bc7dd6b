/*
 * Defines a device polled with the Mirtek protocol, and Mirtek is also its device type. The
 * constructor builds a fixed list of one TsOprosa state entry followed by twenty-seven Ti
 * measurements, then calls Init. It then sets TimeBeforePoll to 3. The list covers the
 * transformation coefficients, totals, per-phase voltages, currents, cosines and powers, two
 * angles, and "t".
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class MirtekDevice : Device
    {
        /// <summary>
        /// Type and Protocol both return the Mirtek member, each from its own enum.
        /// </summary>
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Mirtek; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.Mirtek; }
        }

        public MirtekDevice(Encs3mEXViewModel viewModel)
            : base(viewModel)
        {
            // There are twenty-eight entries; position 0 is the TsOprosa state and positions 1 to
            // 27 are Ti values. Some labels are fixed literals such as "Ki", "Ia" and "cos a", so
            // they are not localized. Other labels are built from Localization resources, and the
            // two angle labels append " Uab" and " Ubc" to the localized word.
            Parameters = new ObservableCollection<ParameterAddress>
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
                    new ParameterAddress(Localization.Angle +" Uab", ParameterTypeEnum.Ti, this, viewModel),
                    new ParameterAddress(Localization.Angle +" Ubc", ParameterTypeEnum.Ti, this, viewModel),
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
                    new ParameterAddress("t", ParameterTypeEnum.Ti, this, viewModel)
                };
            // Init is called after Parameters is complete, so it sees all twenty-eight entries.
            Init();

            // TimeBeforePoll is assigned after Init, so the value is 3 once construction ends, no
            // matter what Init set it to.
            TimeBeforePoll = 3;
        }
    }
}

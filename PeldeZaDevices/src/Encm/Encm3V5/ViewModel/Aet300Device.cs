/*
 * Defines the AET300 variant of the AET polling device for the Encm3V5 view model. Its constructor
 * marks the model as AET300 and builds a longer parameter list than AET200. The first 16 entries
 * keep the same labels and order as AET200, and further reactive and apparent power readings
 * follow them. Init is called only after the list is complete.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Aet300Device : AetDevice
    {
        /// <summary>
        /// Returns Aet, the same value as the AET200 and AET400 classes, so the model itself is
        /// known only through AetModel.
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Aet; } }

        /// <summary>
        /// The model is passed to the base constructor and also assigned below. Both happen before
        /// Parameters is built or Init runs.
        /// </summary>
        public Aet300Device(Encm3V5ViewModel viewModel) : base(viewModel, AetModel.AET300)
        {
            AetModel = AetModel.AET300;

            // Index 0 is the only TsOprosa entry; all the others are Ti. Indices 0 to 15 match
            // AET200 exactly. Reactive power per phase and total takes 16 to 19, apparent power
            // per phase and total takes 20 to 23, and three more Ti entries fill 24 to 26, giving
            // 27 in all. Code that addresses parameters by position depends on this order, so
            // inserting an entry shifts every later index. The current labels are fixed literals
            // and are not localized.
            Parameters = new ObservableCollection<ParameterAddress>
                             {
                                 new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                                 new ParameterAddress(Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.VoltagePhase0WithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress("I0, A", ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.VoltageLineABWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.VoltageLineBCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ActivePowerPhaseAWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ActivePowerPhaseBWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ActivePowerPhaseCWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ActivePowerTotalWithUnitW, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ReactivePowerTotalWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ApparentPowerPhaseAWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ApparentPowerPhaseBWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ApparentPowerPhaseCWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ApparentPowerTotalWithUnitVa, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ReactivePowerPhaseAWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ReactivePowerPhaseBWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                                 new ParameterAddress(Localization.ReactivePowerPhaseCWithUnitVar, ParameterTypeEnum.Ti, this, viewModel),
                             };
            // Must stay after the Parameters assignment. Otherwise Init would run while Parameters
            // still holds whatever the base constructor left there.
            Init();
        }

    }
}

/*
 * Defines the AET400 variant of the AET polling device for the Encm3V5 view model, the widest of
 * the three lists. The constructor tags the instance as AET400 and builds parameters identical to
 * AET300 in labels and order for the first 27 entries. A single frequency reading is then appended
 * at the end. Init is called once the list is assigned, as in the other models.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Aet400Device : AetDevice
    {
        /// <summary>
        /// Shares the Aet value with the other two models, so AetModel is the field that
        /// distinguishes AET400.
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Aet; } }

        /// <summary>
        /// Both the base constructor and the following assignment receive AET400. Every
        /// ParameterAddress below is created with this instance, so the device is only partly built
        /// while the list is filled.
        /// </summary>
        public Aet400Device(Encm3V5ViewModel viewModel) : base(viewModel, AetModel.AET400)
        {
            AetModel = AetModel.AET400;

            // Index 0 is the TsOprosa state entry and the rest are Ti. Entries 0 to 26 repeat the
            // AET300 list exactly, and the frequency entry sits at index 27, giving 28 in all.
            // Keeping frequency last leaves the shared indices unchanged between AET300 and
            // AET400. Adding entries anywhere but the end moves every later position.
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
                                 new ParameterAddress(Localization.FrequencyWithUnitHz, ParameterTypeEnum.Ti, this, viewModel),
                             };
            // Runs after Parameters is complete, so it sees all 28 entries rather than a partial
            // or earlier list.
            Init();
        }
    }
}

/*
 * Presets the AbbEkip device to the EMAX2 model with its full set of polled points. Construction
 * leaves a parameter list three times. First, the base constructor stores the model and rebuilds
 * Parameters. Second, the assignment to AbbEkipModel here rebuilds them again through
 * UpdateParameters. Third, the explicit list below replaces them before Init. That final list
 * matches the EMAX2 case of AbbEkipDevice.UpdateParameters entry for entry, so switching the model
 * away and back gives the same points in the same order.
 */
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class AbbEMAX2Device : AbbEkipDevice
    {
        /// <summary>
        /// Returns the same value as the base class. The models are told apart by AbbEkipModel, not
        /// by Type.
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.AbbEkip; } }
        public AbbEMAX2Device(Encm3V5ViewModel viewModel) : base(viewModel, AbbEkipModel.EMAX2)
        {
            // Goes through the property, so the model byte is written to Password[0] and
            // UpdateParameters runs again. That also calls Init, raises the Parameters change and
            // refreshes channel addressing when it exists.
            AbbEkipModel = AbbEkipModel.EMAX2;

            // There are 20 points: the state point, three switch-state points, three phase
            // currents, phase and line voltages, U3o, active, reactive and apparent power, cos,
            // and the two energies. Keep this list in step with the EMAX2 case in
            // UpdateParameters, since any later model change rebuilds the list from there.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Properties.Localization.TsState,                           ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddressTs(Properties.Localization.SwitchOn,                         this,                       viewModel),
                new ParameterAddressTs(Properties.Localization.TrippedProtection,                this,                       viewModel),
                new ParameterAddressTs(Properties.Localization.SwitchOff,                        this,                       viewModel),
                new ParameterAddress("Ia, A",                                                    ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("Ib, A",                                                    ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("Ic, A",                                                    ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV,             ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV,             ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV,             ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltageLineABWithUnitV,             ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltageLineBCWithUnitV,             ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltageLineCAWithUnitV,            ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("U3o",                                                      ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.ActivePowerWithUnitW,               ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.ReactivePowerWithUnitVar,           ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.ApparentPowerWithUnitVa,            ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("cos",                                                      ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.ActiveEnergyWithUnitVarH,           ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.ReactiveEnergyWithUnitVarH,         ParameterTypeEnum.Ti,       this, viewModel)
            };
            // Called again because Parameters was replaced after the setter's own Init call.
            Init();
        }
    }
}

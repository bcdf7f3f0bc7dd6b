/*
 * Defines the AET200 variant of the AET polling device for the Encm3V5 view model. The constructor
 * tags the instance with its model and fills Parameters with one TsOprosa state entry followed by
 * fifteen Ti readings. It then calls Init once that list is in place.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Aet200Device : AetDevice
    {
        /// <summary>
        /// Each AET model in these files returns the same Aet value, so code that must tell AET200
        /// from the others has to read AetModel.
        /// </summary>
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Aet; } }

        /// <summary>
        /// The same viewModel goes to the base and to every ParameterAddress, so each parameter is
        /// tied to this device and to the shared view model.
        /// </summary>
        public Aet200Device(Encm3V5ViewModel viewModel) : base(viewModel, AetModel.AET200)
        {
            AetModel = AetModel.AET200;

            // The list order is the order below: the state entry at index 0, then phase and zero
            // voltages, currents, line voltages, and per-phase and total active power, 16 entries
            // in all. The current labels are literal strings, so they stay the same whatever
            // Localization returns.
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
                             };
            // Init runs last, after AetModel and Parameters are assigned, so anything it reads
            // from them is already set.
            Init();
        }
    }
}

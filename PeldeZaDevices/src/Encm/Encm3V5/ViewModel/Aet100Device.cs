/*
 * Presets an AetDevice to the AET100 model and gives it a fixed list of twelve polled points. The
 * first is the TsOprosa state point, and the other eleven are Ti measurements: the A, B, C and 0
 * phase voltages, the matching four currents, then the three line voltages. The model is passed to
 * the base constructor and assigned again here before the list is built. Init is called only after
 * this list is in place.
 */
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Aet100Device : AetDevice
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Aet; } }
        public Aet100Device(Encm3V5ViewModel viewModel) : base(viewModel, AetModel.AET100)
        {
            AetModel = AetModel.AET100;
            // Unlike the AbbEkip presets, this list has no switch-state points, and it carries the
            // 0 voltage and current alongside the three phases.
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Properties.Localization.TsState,                       ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV,        ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV,        ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV,        ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhase0WithUnitV,        ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("Ia, A",                                               ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("Ib, A",                                               ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("Ic, A",                                               ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("I0, A",                                               ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltageLineABWithUnitV,        ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltageLineBCWithUnitV,        ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltageLineCAWithUnitV,        ParameterTypeEnum.Ti,       this, viewModel)
            };
            Init();
        }
    }
}

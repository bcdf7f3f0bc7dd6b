/*
 * Configures an AET100 device. It passes AetModel.AET100 to the AetDevice base constructor, sets
 * AetModel again, and then assigns its own twelve-entry parameter list followed by Init. Type
 * reports the generic Aet value, so the stored model, not the type, identifies this variant.
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class Aet100Device : AetDevice
    {

        public override TypePollingDeviceEnum Type
        {
            get
            {
                return TypePollingDeviceEnum.Aet;
            }
        }

        public Aet100Device(EnmuViewModel viewModel)
            : base(viewModel, AetModel.AET100)
        {
            AetModel = AetModel.AET100;
            // Twelve entries: the TsOprosa state entry, then the phase voltages A, B, C and 0, the
            // currents Ia, Ib, Ic and I0, and the three line voltages. Init follows, so it runs on
            // this list rather than on any list the base constructor built.
            Parameters = new ObservableCollection<ParameterAddress>()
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
                new ParameterAddress(Localization.VoltageLineCAWithUnitV, ParameterTypeEnum.Ti, this, viewModel)
            };
            Init();
        }
    }
}

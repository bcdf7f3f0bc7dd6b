/*
 * Presets the AbbEkip device to the TMAX_T5 model with nine points: the state point, the on and
 * tripped switch states, three phase currents and three phase voltages, with no SwitchOff point.
 * The model assignment builds the same list through UpdateParameters. The explicit list and Init
 * that follow replace it with an equal one, so the TMAX_T5 case there and this constructor must
 * stay in step.
 */
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class AbbTMAX_T5Device : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.AbbEkip; } }
        public AbbTMAX_T5Device(Encm3V5ViewModel viewModel) : base(viewModel, AbbEkipModel.TMAX_T5)
        {
            // Writes byte 0 of Password again, even though the base constructor already stored
            // TMAX_T5 there, and triggers another rebuild.
            AbbEkipModel = AbbEkipModel.TMAX_T5;

            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Properties.Localization.TsState,                           ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddressTs(Properties.Localization.SwitchOn,                        this,                       viewModel),
                new ParameterAddressTs(Properties.Localization.TrippedProtection,               this,                       viewModel),
                new ParameterAddress("Ia, A",                                                   ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("Ib, A",                                                   ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("Ic, A",                                                   ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV,            ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV,            ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV,            ParameterTypeEnum.Ti,       this, viewModel)
            };
            Init();
        }
    }
}

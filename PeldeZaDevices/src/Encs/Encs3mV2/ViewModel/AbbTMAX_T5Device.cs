/*
 * Fixes an ABB Ekip device to the TMAX_T5 model. Its nine-entry list has the polling state, the
 * SwitchOn and TrippedProtection signals but no SwitchOff, the three phase currents and the three
 * phase voltages. The base constructor and the model setter build this list through
 * UpdateParameters before it is assigned again here and Init runs.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class AbbTMAX_T5Device : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.AbbEkip;

        public AbbTMAX_T5Device(Encs3mV2ViewModel viewModel) : base(viewModel, AbbEkipModel.TMAX_T5)
        {
            AbbEkipModel = AbbEkipModel.TMAX_T5;
            // Mirrors the TMAX_T5 branch of UpdateParameters, so a later rebuild through the
            // setter yields the same entries.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Properties.Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Properties.Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseAWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseBWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress(Properties.Localization.VoltagePhaseCWithUnitV, ParameterTypeEnum.Ti, this, viewModel),
            };
            Init();
        }
    }
}

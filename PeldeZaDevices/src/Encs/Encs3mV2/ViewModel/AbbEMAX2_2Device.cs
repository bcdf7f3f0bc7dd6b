/*
 * Fixes an ABB Ekip device to the EMAX2_2 model with seven parameters: polling state, three switch
 * signals and phase currents Ia, Ib, Ic. The base constructor and the model setter each build this
 * list through UpdateParameters before the direct assignment here.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class AbbEMAX2_2Device : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.AbbEkip;

        public AbbEMAX2_2Device(Encs3mV2ViewModel viewModel) : base(viewModel, AbbEkipModel.EMAX2_2)
        {
            AbbEkipModel = AbbEkipModel.EMAX2_2;
            // Matches the EMAX2_2 branch of UpdateParameters entry for entry.
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Properties.Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Properties.Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Properties.Localization.SwitchOff, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
            };
            Init();
        }
    }
}

/*
 * Fixes an ABB Ekip device to the TMAX_XT model, the smallest list of the family: polling state,
 * SwitchOn, TrippedProtection and phase currents Ia, Ib, Ic, six entries in all. The list equals
 * the TMAX_XT branch of UpdateParameters, which has already run twice, through the base
 * constructor and the model setter, before this direct assignment.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class AbbTMAX_XTDevice : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.AbbEkip;

        public AbbTMAX_XTDevice(Encs3mV2ViewModel viewModel) : base(viewModel, AbbEkipModel.TMAX_XT)
        {
            AbbEkipModel = AbbEkipModel.TMAX_XT;
            Parameters = new System.Collections.ObjectModel.ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Properties.Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Properties.Localization.SwitchOn, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress(Properties.Localization.TrippedProtection, ParameterTypeEnum.Ts, this, viewModel),
                new ParameterAddress("Ia, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ib, A", ParameterTypeEnum.Ti, this, viewModel),
                new ParameterAddress("Ic, A", ParameterTypeEnum.Ti, this, viewModel),
            };
            Init();
        }
    }
}

/*
 * Fixes an ABB Ekip device to the EMAX2_2_withControl model. Its seven-entry list is the same as
 * for EMAX2_2, so the two differ only in the stored model byte. As in the sibling classes,
 * UpdateParameters builds the list twice before this constructor assigns it directly and calls
 * Init.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class AbbEMAX2_2_withControlDevice : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type => TypePollingDeviceEnum.AbbEkip;

        public AbbEMAX2_2_withControlDevice(Encs3mV2ViewModel viewModel) : base(viewModel, AbbEkipModel.EMAX2_2_withControl)
        {
            AbbEkipModel = AbbEkipModel.EMAX2_2_withControl;
            // Kept identical to the EMAX2_2_withControl branch of UpdateParameters.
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

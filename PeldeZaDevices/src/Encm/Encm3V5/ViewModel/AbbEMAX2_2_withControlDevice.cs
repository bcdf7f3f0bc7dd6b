/*
 * Presets the AbbEkip device to the EMAX2_2_withControl model. Its seven points match those of the
 * EMAX2_2 preset, so in this code the two presets differ only in the model byte stored in
 * Password[0]. The setter rebuilds the list through UpdateParameters, and the explicit list and
 * Init then replace it with an equal one.
 */
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class AbbEMAX2_2_withControlDevice : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.AbbEkip; } }
        public AbbEMAX2_2_withControlDevice(Encm3V5ViewModel viewModel) : base(viewModel, AbbEkipModel.EMAX2_2_withControl)
        {
            // Goes through the property so that the model byte is written and UpdateParameters
            // runs. The list assigned next replaces that result.
            AbbEkipModel = AbbEkipModel.EMAX2_2_withControl;
            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Properties.Localization.TsState,                           ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddressTs(Properties.Localization.SwitchOn,                        this,                       viewModel),
                new ParameterAddressTs(Properties.Localization.TrippedProtection,               this,                       viewModel),
                new ParameterAddressTs(Properties.Localization.SwitchOff,                       this,                       viewModel),
                new ParameterAddress("Ia, A",                                                   ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("Ib, A",                                                   ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("Ic, A",                                                   ParameterTypeEnum.Ti,       this, viewModel)
            };
            Init();
        }
    }
}

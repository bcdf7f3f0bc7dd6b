/*
 * Presets the AbbEkip device to the EMAX2_2 model, whose points are the state point, three
 * switch-state points and three phase currents. Setting AbbEkipModel already builds this same list
 * through UpdateParameters. The explicit assignment and Init that follow replace it with an
 * identical one.
 */
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class AbbEMAX2_2Device : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.AbbEkip; } }
        public AbbEMAX2_2Device(Encm3V5ViewModel viewModel) : base(viewModel, AbbEkipModel.EMAX2_2)
        {
            AbbEkipModel = AbbEkipModel.EMAX2_2;
            // Seven entries, the same as both the EMAX2_2 and EMAX2_2_withControl cases of
            // UpdateParameters.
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

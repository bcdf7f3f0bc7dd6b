/*
 * Presets the AbbEkip device to the TMAX_XT model, which has the smallest set: six points made up
 * of the state point, SwitchOn, TrippedProtection and three phase currents. The setter call and
 * the explicit list repeat what the base constructor has already built, and after Init the device
 * ends with an identical list.
 */
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class AbbTMAX_XTDevice : AbbEkipDevice
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.AbbEkip; } }
        public AbbTMAX_XTDevice(Encm3V5ViewModel viewModel) : base(viewModel, AbbEkipModel.TMAX_XT)
        {
            AbbEkipModel = AbbEkipModel.TMAX_XT;

            Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Properties.Localization.TsState,                   ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddressTs(Properties.Localization.SwitchOn,                this,                       viewModel),
                new ParameterAddressTs(Properties.Localization.TrippedProtection,       this,                       viewModel),
                new ParameterAddress("Ia, A",                                           ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("Ib, A",                                           ParameterTypeEnum.Ti,       this, viewModel),
                new ParameterAddress("Ic, A",                                           ParameterTypeEnum.Ti,       this, viewModel)
            };
            Init();
        }
    }
}

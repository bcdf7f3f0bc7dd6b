/*
 * Describes an Ms1201 device polled over FT3 whose parameter list is fixed: one TsOprosa entry and
 * three Tu entries named from the localized Tu label with suffixes 01, 02 and 03, each created
 * through Encm3V5Features.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Ms1201Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ms1201; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        public Ms1201Device(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
                {
                    new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                    Encm3V5Features.DeviceCreateParameterTu(viewModel, string.Format("{0} 01", Localization.Tu), this),
                    Encm3V5Features.DeviceCreateParameterTu(viewModel, string.Format("{0} 02", Localization.Tu), this),
                    Encm3V5Features.DeviceCreateParameterTu(viewModel, string.Format("{0} 03", Localization.Tu), this)
                };
            // Init runs only once Parameters holds all four entries.
            Init();
        }
    }
}

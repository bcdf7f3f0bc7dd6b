/*
 * Describes an Ms1220 device polled over FT3 whose parameter list is fixed at two entries, one
 * TsOprosa and one Ti named by the localized Ms1220 label, followed by Init.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Ms1220Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ms1220; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        public Ms1220Device(Encm3V5ViewModel viewModel) 
            : base(viewModel)
        {
            // The list is assigned in full before Init runs.
            Parameters = new ObservableCollection<ParameterAddress> 
                {
                    new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                    new ParameterAddress(Localization.Ms1220, ParameterTypeEnum.Ti, this, viewModel)
                };
            Init();
        }
    }
}

/*
 * Describes an Ms1218 device polled over FT3 with a fixed parameter list: one TsOprosa entry and
 * four Ti entries named from the localized temperature label with suffixes 1 to 4. The constructor
 * assigns the complete list before calling Init.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Ms1218Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ms1218; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        public Ms1218Device(Encm3V5ViewModel viewModel) 
            : base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
                {
                    new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                    new ParameterAddress(string.Format("{0} 1", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel),
                    new ParameterAddress(string.Format("{0} 2", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel),
                    new ParameterAddress(string.Format("{0} 3", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel),
                    new ParameterAddress(string.Format("{0} 4", Localization.Temperature), ParameterTypeEnum.Ti, this, viewModel)
                };
            Init();
        }
    }
}

/*
 * Describes a device polled over FT3 with a fixed two-entry parameter list, one TsOprosa entry and
 * one Ti entry for the analog input, after which the constructor calls Init.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Устройство типа "МС1210/11"
    /// </summary>
    public class Ms1210Device : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Ms1210; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        public Ms1210Device(Encm3V5ViewModel viewModel) 
            : base(viewModel)
        {
            // The TsOprosa entry comes first, as in the other FT3 devices of this view model.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddress(Localization.AnalogInput, ParameterTypeEnum.Ti, this, viewModel)
            };
            Init();
        }
    }
}

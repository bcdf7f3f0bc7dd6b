/*
 * Defines an FT3-polled Ms1201 device whose parameters are fixed when it is constructed; it adds
 * no settings of its own beyond its type and protocol.
 */
namespace PeldeZa.Devices.Enmu.ViewModel
{
    using System.Collections.ObjectModel;
    using PeldeZa.Properties;

    public class Ms1201Device : Device
    {
        public override TypePollingDeviceEnum Type { get { return TypePollingDeviceEnum.Ms1201; } }

        public override TypePollingProtocolEnum Protocol { get { return TypePollingProtocolEnum.FT3; } }

        /// <summary>
        /// The list is one TS-status entry followed by three double-address TU entries, and Init
        /// runs once the list is complete.
        /// </summary>
        public Ms1201Device(EnmuViewModel viewModel):base(viewModel)
        {
            Parameters = new ObservableCollection<ParameterAddress>
                                {
                                    new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                                    new ParameterAddressTuDouble(Localization.Tu+" 01", this, viewModel),
                                    new ParameterAddressTuDouble(Localization.Tu+" 02", this, viewModel),
                                    new ParameterAddressTuDouble(Localization.Tu+" 03", this, viewModel)
                                };
            Init();
        }
    }
}

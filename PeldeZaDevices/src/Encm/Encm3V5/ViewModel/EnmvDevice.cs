/*
 * Builds the view model for a device polled over FT3 whose parameter list is fixed. The list holds
 * the TsOprosa entry, 24 discrete Ts inputs and two Tu outputs, created in the constructor and
 * then passed to Init. Only Type and Protocol are overridden, so address handling, version updates
 * and copying come from the base Device.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class EnmvDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.Enmv; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.FT3; }
        }

        public EnmvDevice(Encm3V5ViewModel viewModel) : base(viewModel)
        {
            // Ts names are numbered with two digits, 01 to 24. The Tu entries are built by
            // Encm3V5Features rather than constructed directly, as in the other device classes.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 01", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 02", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 03", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 04", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 05", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 06", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 07", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 08", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 09", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 10", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 11", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 12", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 13", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 14", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 15", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 16", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 17", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 18", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 19", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 20", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 21", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 22", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 23", this, viewModel),
                new ParameterAddressTs($"{Localization.Ts} 24", this, viewModel),

                Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} 01", this),
                Encm3V5Features.DeviceCreateParameterTu(viewModel, $"{Localization.Tu} 02", this),
            };

            // Init runs once the full list is assigned.
            Init();
        }
    }
}

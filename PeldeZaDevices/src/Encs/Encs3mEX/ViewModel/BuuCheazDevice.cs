/*
 * Defines a device that is polled over MODBUS and has no groups. It exposes a polling-state
 * parameter and two double TU parameters, and its constructor fills Parameters before calling
 * Init.
 */
using PeldeZa.Properties;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class BuuCheazDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.BuuCheaz; }
        }

        public override TypePollingProtocolEnum Protocol
        {
            get { return TypePollingProtocolEnum.MODBUS; }
        }

        public override bool IsHasGroups
        {
            get { return false; }
        }

        public BuuCheazDevice(Encs3mEXViewModel viewModel)
            : base(viewModel)
        {
            // The list order fixes each parameter's position: the TsOprosa state entry comes
            // first, then TU 01 and TU 02.
            Parameters = new ObservableCollection<ParameterAddress>
                {
                    new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                    new ParameterAddressTuDouble(Localization.Tu + " 01", this, viewModel),
                    new ParameterAddressTuDouble(Localization.Tu + " 02", this, viewModel),
                };

            // Init is called only after Parameters is assigned, so it sees all three entries.
            Init();
        }
    }
}

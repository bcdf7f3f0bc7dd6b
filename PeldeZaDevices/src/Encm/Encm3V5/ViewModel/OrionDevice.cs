/*
 * Sets up an Orion_PT3_3 device polled over MODBUS without groups. Its parameters are the TS state
 * entry and a single control output.
 */
using System;
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class OrionDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get => TypePollingDeviceEnum.Orion_PT3_3;
        }

        public override TypePollingProtocolEnum Protocol
        {
            get => TypePollingProtocolEnum.MODBUS;
        }

        public override bool IsHasGroups
        {
            get => false;
        }

        public OrionDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            // The Tu entry comes from Encm3V5Features.DeviceCreateParameterTu rather than the
            // ParameterAddress constructor. Its label is the localized Tu word, a space and 01.
            this.Parameters = new ObservableCollection<ParameterAddress>()
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel),
                Encm3V5Features.DeviceCreateParameterTu(viewModel, String.Format("{0} {1}", Localization.Tu, "01"), this),

            };

            this.Init();
        }
    }
}

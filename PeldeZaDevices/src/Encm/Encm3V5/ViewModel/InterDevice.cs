/*
 * Sets up an Inter device polled over MODBUS that reports having no groups. Its settings panel
 * hides the reserving, TS-poll disable and after-receive timeout controls.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class InterDevice : Device
    {
        public override TypePollingDeviceEnum Type
        {
            get => TypePollingDeviceEnum.Inter;
        }

        public override TypePollingProtocolEnum Protocol
        {
            get => TypePollingProtocolEnum.MODBUS;
        }

        public override Visibility ReservingVisibility
        {
            get => Visibility.Collapsed;
        }

        public override Visibility DisableTsOprosaVisibility
        {
            get => Visibility.Collapsed;
        }

        public override Visibility TimeoutAfterReceiveVisibility
        {
            get => Visibility.Collapsed;
        }

        public override bool IsHasGroups
        {
            get => false;
        }

        public InterDevice(Encm3V5ViewModel viewModel)
            : base(viewModel)
        {
            // This list is left empty, so the device starts with no parameter addresses. Init
            // still runs, on an empty but non-null collection.
            this.Parameters = new ObservableCollection<ParameterAddress>()
            {
                
            };

            this.Init();
        }
    }
}

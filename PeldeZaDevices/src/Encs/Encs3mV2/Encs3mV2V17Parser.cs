/*
 * Extends the V16 parser for V17 devices by copying a time-before-poll value between the heading
 * record's port and the view model's device, in both directions. Each Main method runs a chain of
 * per-field steps in a fixed order, with the time-before-poll step added. The view-model-to-model
 * direction also adds an Ethernet step. That step fills the IP address, TCP role and fast-IP flag,
 * and for Ethernet ports it also writes two port bytes into the password array.
 */
using System;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V17Parser : Encs3mV2V16Parser
    {
        #region ModelToVModel

        public virtual void ModelToVModelDeviceMainTimeBeforePool(Device device,
            Theading_device heading_device)
        {
            device.TimeBeforePoll = heading_device.port.time_before_opros;
        }

       /// <summary>
       /// Copies every field from heading_device into device, then calls UpdateParameters last so
       /// it runs only after all copied values are in place.
       /// </summary>
       public override void ModelToVModelDeviceMain(Device device, Theading_device heading_device)
       {
           ModelToVModelDeviceDescription(device, heading_device);
           ModelToVModelDevicePort(device, heading_device);
           ModelToVModelDeviceTimeoutAfterReceive(device, heading_device);
           ModelToVModelDeviceDisablePoll(device, heading_device);
           ModelToVModelDeviceEnable101(device, heading_device);
           ModelToVModelDeviceSynch(device, heading_device);
           ModelToVModelDeviceFarDeviceMaskOr(device, heading_device);
           ModelToVModelDeviceDisableTsOprosa(device, heading_device);
           this.ModelToVModelDeviceIec101(device, heading_device);
           ModelToVModelDeviceReserve(device, heading_device);
           ModelToVModelDeviceNumParameters(device, heading_device);
           ModelToVModelDeviceStartAdrParameters(device, heading_device);
           ModelToVModelDevicePassword(device, heading_device);
           ModelToVModelDeviceIP(device, heading_device);
           ModelToVModelDeviceMainTimeBeforePool(device, heading_device);
           ModelToVModelDeviceSpecific(device, heading_device);
           device.UpdateParameters();
        }

        #endregion

        #region VmodelToModel

        public virtual void VModelToModelDeviceTimeBeforePool(
            Theading_device heading_device, Device device)
        {
            heading_device.port.time_before_opros = device.TimeBeforePoll;
        }

        /// <summary>
        /// Writes into heading_device.port, so it must run after VModelToModelDeviceMain has
        /// created the new port.
        /// </summary>
        public virtual void VModelToModelDeviceEthernet(
            Theading_device heading_device, Device device)
        {
            // An existing EthernetDevice is kept, but its IP object is replaced on every call, so
            // no earlier address survives.
            if (heading_device.EthernetDevice == null)
                heading_device.EthernetDevice = new TEthernetDevice();
            heading_device.EthernetDevice.IP = new IpAddress2();
            heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;
            heading_device.port.server =
                device.TcpRole;
            // The default-port override flag is set to 1 even when the device is not on an
            // Ethernet port.
            heading_device.port.overwrite_default_port = 1;
            heading_device.port.enableFastIP = Convert.ToByte(device.TcpFast);
            if (device.IsEthernetPort)
            {
                // Stores the first two bytes that BitConverter returns for TcpPort, which follow
                // machine byte order. On a little-endian machine, port 502 (0x01F6) writes 0xF6 to
                // index 6 and 0x01 to index 7. The password array must have at least eight
                // entries.
                heading_device.password[6] = BitConverter.GetBytes(device.TcpPort)[0];
                heading_device.password[7] = BitConverter.GetBytes(device.TcpPort)[1];
            }
        }

       public override void VModelToModelDeviceMain(Theading_device heading_device, Device device)
        {
            // A new port object is created first, so every later step writes into a blank port and
            // nothing from a previous port carries over.
            heading_device.port = new TDevice();
            VModelToModelDeviceDescription(heading_device, device);
            VModelToModelDevicePort(heading_device, device);
            VModelToModelDeviceTimeoutAfterReceive(heading_device, device);
            VModelToModelDeviceDisablePoll(heading_device, device);
            VModelToModelDeviceEnable101(heading_device, device);
            VModelToModelDeviceSynch(heading_device, device);
            VModelToModelDeviceFarDeviceMaskOr(heading_device, device);
            VModelToModelDeviceDisableTsOprosa(heading_device, device);
            VModelToModelDeviceType(heading_device, device);
            VModelToModelDeviceIec101(heading_device, device);
            Device mainDevice = device;
            // The reserve step may replace mainDevice through ref, and the start-address and
            // parameter-count steps that follow are given that result alongside device.
            VModelToModelDeviceReserve(heading_device, device, ref mainDevice);
            VModelToModelDeviceStartAdrParameters(heading_device, device, mainDevice);
            VModelToModelDeviceNumParameters(heading_device, device, mainDevice);
            VModelToModelDevicePassword(heading_device, device);
            VModelToModelDeviceTimeBeforePool(heading_device, device);
            // Runs after the password step, so the TCP port bytes it puts in password[6] and
            // password[7] are the last values written there.
            VModelToModelDeviceEthernet(heading_device, device);
            VModelToModelDeviceSpecific(heading_device, device);
       }

       /// <summary>
       /// UZP and SYREDOR devices always have TS polling disabled, whatever the user chose. Other
       /// types take the user's setting.
       /// </summary>
       public override void VModelToModelDeviceDisableTsOprosa(Theading_device heading_device, Device device)
        {
            switch (device.Type)
            {
                case TypePollingDeviceEnum.DiscretUzp:
                case TypePollingDeviceEnum.DigitalUzp:
                case TypePollingDeviceEnum.SyredorDevice:
                  heading_device.port.TC_opr_disable = 1;
                    break;
                default:
                    heading_device.port.TC_opr_disable = Convert.ToByte(device.DisableTsOprosa);
                    break;
            }
        }

        #endregion
    }
}

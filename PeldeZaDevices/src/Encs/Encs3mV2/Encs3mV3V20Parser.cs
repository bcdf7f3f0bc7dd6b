/*
 * Copies device and channel Ethernet settings between the stored header records and the view
 * model. The device TCP port is kept in bytes 6 and 7 of the header's password list. Boolean
 * options are stored as bytes, where any nonzero byte reads back as true. Writing always sets
 * overwrite_default_port to 1 for both devices and channels.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Изменения:
    /// - Поддержка привязки IP адресов к сокетам
    /// </summary>
    public class Encs3mV3V20Parser : Encs3mV3V19Parser
    {
        #region Ethernet

        /// <summary>
        /// The view model's IP is left unchanged when the header has no Ethernet block or no IP
        /// string.
        /// </summary>
        public override void ModelToVModelDeviceEthernet(Devices.Encs.Encs3mV2.ViewModel.Device device, Theading_device heading_device)
        {
            //IP
            if (heading_device.EthernetDevice?.IP?.IPstring != null)
            {
                device.IP.IPstring = heading_device.EthernetDevice.IP.IPstring;
            }
            
            //TCP Port и Timer
            if (heading_device.password.Count >= 8)
            {
                // BitConverter joins bytes 6 and 7 in the machine's byte order; on a little-endian
                // machine, 0xF6 followed by 0x01 gives 502.
                device.TcpPort = BitConverter.ToUInt16(heading_device.password.ToArray(), 6);
            }
            
            device.TcpRole = heading_device.port.server;
            device.TcpFast = Convert.ToBoolean(heading_device.port.enableFastIP);
            //Bool
            device.TcpKeepAlive = Convert.ToBoolean(heading_device.port.enable_keep_alive);
            device.TcpKeepAliveInterval = Convert.ToUInt16(heading_device.TCP_Keep_alive_timer);
        }

        public override void ModelToVModelChannelEthernet(Devices.Encs.Encs3mV2.ViewModel.Channel Channel, Thead_chanel head_chanel)
        {
            //IP
            Channel.IP = new IpAddress2();
            Channel.IP.IPstring = head_chanel.IP.IPstring;

            //Port
            Channel.Port = head_chanel.port;

            //Timeout
            Channel.TimeoutChannel = head_chanel.timeout_chanel;

            //KeepAlive
            Channel.KeepAlive = Convert.ToBoolean(head_chanel.enable.enable_keep_alive);

            //Socket
            Channel.SocketState = (SocketStateEnum)head_chanel.enable.active_socket;
        }

        public override void VModelToModelDeviceEthernet(Theading_device heading_device, Devices.Encs.Encs3mV2.ViewModel.Device device)
        {
            // The Ethernet block is created when absent so that the IP has somewhere to be stored.
            if (heading_device.EthernetDevice == null)
            {
                heading_device.EthernetDevice = new TEthernetDevice();
            }

            //IP_адрес
            heading_device.EthernetDevice.IP = new IpAddress2();
            heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;

            //TCP Port и Timer
            heading_device.TCP_Keep_alive_timer = Convert.ToUInt16(device.TcpKeepAliveInterval);
            heading_device.port.server = device.TcpRole;

            //Бит Флагов
            heading_device.port.overwrite_default_port = 1;
            heading_device.port.enableFastIP = Convert.ToByte(device.TcpFast);
            heading_device.port.enable_keep_alive = Convert.ToByte(device.TcpKeepAlive);

            // The port is written only for Ethernet-port devices; for other devices, bytes 6 and 7
            // keep their previous contents. This indexing expects the password list to already
            // hold at least 8 entries.
            if (device.IsEthernetPort)
            {
                // GetBytes uses the same byte order as the ToUInt16 read, so the port survives a
                // round trip; 502 becomes 0xF6, 0x01 on little-endian.
                heading_device.password[6] = BitConverter.GetBytes(device.TcpPort)[0];
                heading_device.password[7] = BitConverter.GetBytes(device.TcpPort)[1];
            }
        }

        public override void VModelToModelChannelEthernet(Thead_chanel head_chanel, Devices.Encs.Encs3mV2.ViewModel.Channel Channel)
        {
            //IP_адрес
            head_chanel.IP = new IpAddress2();
            head_chanel.IP.IPstring = Channel.IP.IPstring;

            //Port
            head_chanel.port = Channel.Port;

            //TimeoutChannel
            head_chanel.timeout_chanel = Channel.TimeoutChannel;
            //Флаги
            head_chanel.enable.overwrite_default_port = 1;

            // The enum is stored as its underlying number, matching the cast made on read.
            head_chanel.enable.active_socket = (byte)Channel.SocketState;
            head_chanel.enable.enable_keep_alive = Convert.ToByte(Channel.KeepAlive);
        }

        #endregion
    }
}

using System;
using System.Linq;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Extends the V02 parser only for the Ethernet mappings of polled devices and channels, adding
    /// the keep-alive flag and interval on devices. Every other conversion comes from V02
    /// unchanged.
    /// </summary>
    public class Encs3mEXV03Parser : Encs3mEXV02Parser
    {
        public override void ModelToVModelDeviceEthernet(ViewModel.Device device, Model.Theading_device heading_device)
        {
            //IP адрес Ethernetнного устройства подключенного к микроконтроллеру
            if (heading_device.EthernetDevice?.IP?.IPstring != null)
            {
                device.IP.IPstring = heading_device.EthernetDevice.IP.IPstring;
            }

            //TCP/UDP порт на котором будет устройство ожидать соединения
            if (heading_device.password.Count >= 8)
            {
                // The TCP port is kept in bytes 6 and 7 of the password list, read in machine byte
                // order. If the list has fewer than 8 bytes, the view model keeps its current
                // port.
                device.TcpPort = BitConverter.ToUInt16(heading_device.password.ToArray(), 6);
            }

            //TCP/UDP Клиент или сервер
            device.TcpRole = heading_device.port.server;

            //Быстрое соединение
            device.TcpFast = Convert.ToBoolean(heading_device.port.enableFastIP);

            //Keep Alive
            device.TcpKeepAlive = Convert.ToBoolean(heading_device.port.enable_keep_alive);
            // Keep-alive was added in this generation. It is read on every device, whether or not
            // the IP and port were present.
            device.TcpKeepAliveInterval = Convert.ToUInt16(heading_device.TCP_Keep_alive_timer);
        }

        public override void ModelToVModelChannelEthernet(ViewModel.Channel Channel, Model.Thead_chanel head_chanel)
        {
            //IP адрес устройства подключенного к микроконтроллеру
            Channel.IP = new IpAddress2();
            // There is no null guard here, unlike the device mapping. A channel without an IP in
            // the model fails at this point.
            Channel.IP.IPstring = head_chanel.IP.IPstring;

            //TCP порт устройства подключенного к микроконтроллеру
            Channel.Port = head_chanel.port;

            //Таймаут соединения
            Channel.TimeoutChannel = head_chanel.timeout_chanel;

            //Keep Alive
            Channel.KeepAlive = Convert.ToBoolean(head_chanel.enable.enable_keep_alive);

            //подключение сокета - активное/пассивное
            Channel.SocketState = (ViewModel.SocketStateEnum)head_chanel.enable.active_socket;
        }

        /// <summary>
        /// Compared with V02, this also writes the keep-alive interval and flag. It must stay
        /// symmetric with ModelToVModelDeviceEthernet above, or values are lost when they are saved
        /// and reloaded.
        /// </summary>
        public override void VModelToModelDeviceEthernet(Model.Theading_device heading_device, ViewModel.Device device)
        {
            //IP устройства
            if (heading_device.EthernetDevice == null)
            {
                heading_device.EthernetDevice = new Model.TEthernetDevice();
            }
            // The IP object is replaced rather than edited, so the model never shares its instance
            // with the view model.
            heading_device.EthernetDevice.IP = new IpAddress2();
            heading_device.EthernetDevice.IP.IPstring = device.IP.IPstring;

            //keep alive
            heading_device.TCP_Keep_alive_timer = Convert.ToUInt16(device.TcpKeepAliveInterval);

            //TCP/UDP Клиент или сервер
            heading_device.port.server = device.TcpRole;
            // Always set to 1, so the port written to the password bytes overrides the default
            // one.
            heading_device.port.overwrite_default_port = 1;

            //Быстрое соединение
            heading_device.port.enableFastIP = Convert.ToByte(device.TcpFast);
            heading_device.port.enable_keep_alive = Convert.ToByte(device.TcpKeepAlive);

            //TCP/UDP порт на котором будет устройство ожидать соединения
            if (device.IsEthernetPort)
            {
                // Writes the port as two bytes in machine byte order, matching
                // BitConverter.ToUInt16 on load. The password list must already hold at least 8
                // bytes.
                heading_device.password[6] = BitConverter.GetBytes(device.TcpPort)[0];
                heading_device.password[7] = BitConverter.GetBytes(device.TcpPort)[1];
            }
        }

        /// <summary>
        /// Overwrites every Ethernet field of the channel. The overwrite_default_port flag is
        /// always set to 1.
        /// </summary>
        public override void VModelToModelChannelEthernet(Model.Thead_chanel head_chanel, ViewModel.Channel Channel)
        {
            //IP адрес Ethernetнного устройства подключенного к микроконтроллеру
            head_chanel.IP = new IpAddress2();
            head_chanel.IP.IPstring = Channel.IP.IPstring;

            //TCP порт Ethernetнного устройства подключенного к микроконтроллеру
            head_chanel.port = Channel.Port;

            //Таймаут соединения в миллисекундах
            head_chanel.timeout_chanel = Channel.TimeoutChannel;

            //Включить переопределение стандартного TCP порта
            head_chanel.enable.overwrite_default_port = 1;

            //подключение сокета - активное/пассивное
            head_chanel.enable.active_socket = (byte)Channel.SocketState;

            //Keep Alive
            head_chanel.enable.enable_keep_alive = Convert.ToByte(Channel.KeepAlive);
        }
    }
}

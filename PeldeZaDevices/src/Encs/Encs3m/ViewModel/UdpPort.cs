using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    /// <summary>
    /// A UDP port of the controller (UDP-n, from firmware V1): broadcast MAC and IP, VLAN, remote
    /// and local port numbers and time synchronisation, as held in the model's Port_udp. Devices
    /// can be polled on it like on a serial port.
    /// </summary>
    public class UdpPort : NotifyPropertyChanged
    {
        public string Name { get; set; }

        public MAC_adr MAC_broadcast { get; set; }

        public IpAddress2 IP_broadcast { get; set; }

        public bool UseVlan { get; set; }

        public ushort Vlan { get; set; }

        public string VlanString
        {
            get => Vlan.ToString();
            set => Vlan = InputValueValidator.ConvertToUint16Valid(value, Vlan);
        }

        public ushort RemotePort { get; set; }

        public string RemotePortString
        {
            get => RemotePort.ToString();
            set => RemotePort = InputValueValidator.ConvertToUint16Valid(value, RemotePort);
        }

        public ushort LocalPort { get; set; }

        public string LocalPortString
        {
            get => LocalPort.ToString();
            set => LocalPort = InputValueValidator.ConvertToUint16Valid(value, LocalPort);
        }

        public bool Synhronization { get; set; }
    }
}

/*
 * Adds the data-contract classes for settings that the V01 serializer reads and writes. These are
 * the global timing values in Global104Config, the entries for up to four 104 devices with their
 * option flags, and the per-port configuration with its two option groups. Each option class
 * matches one 16-bit or 32-bit flag word in the byte image, with one bit per bool.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Bkv.Model
{
    [DataContractAttribute]
    public class Global104Config
    {
        [DataMemberAttribute]
        public byte WindowSize { get; set; }
        [DataMemberAttribute]
        public byte AckWindow { get; set; }
        [DataMemberAttribute]
        public ushort ApduTimeout { get; set; }
        [DataMemberAttribute]
        public ushort AckTimeout { get; set; }
        [DataMemberAttribute]
        public ushort TestFrameTimeout { get; set; }
    }

    [DataContractAttribute]
    public class Theading_104_device
    {
        [DataMemberAttribute]
        public Theading_104_device_option option { get; set; }
        [DataMemberAttribute]
        public ushort address_device { get; set; }
        [DataMemberAttribute]
        public IpAddress2 IP { get; set; }
        [DataMemberAttribute]
        public ushort tcp_port { get; set; }
        [DataMemberAttribute]
        public ushort Vlan { get; set; }
    }

    [DataContractAttribute]
    public class Theading_104_device_option
    {
        [DataMemberAttribute]
        public bool Use_VLAN { get; set; }
        [DataMemberAttribute]
        public bool overwrite_default_tcpport { get; set; }
    }

    [DataContractAttribute]
    public class TPORT_config
    {
        [DataMemberAttribute]
        public ushort interval_send_broadcast_synh101 { get; set; }
        [DataMemberAttribute]
        public ushort interval_send_NMEA { get; set; }

        [DataMemberAttribute]
        public TPORT_config_NMEA_option NMEA_option { get; set; }

        [DataMemberAttribute]
        public TPORT_config_option option { get; set; }
    }

    [DataContractAttribute]
    public class TPORT_config_NMEA_option
    {
        [DataMemberAttribute]
        public bool RMC { get; set; }
        [DataMemberAttribute]
        public bool ZDA { get; set; }
        [DataMemberAttribute]
        public bool GGA { get; set; }
        [DataMemberAttribute]
        public bool time_ver0 { get; set; }
    }

    [DataContractAttribute]
    public class TPORT_config_option
    {
        [DataMemberAttribute]
        public bool Send_NMEA_on_port { get; set; }
        [DataMemberAttribute]
        public bool Send_FT3_synh_on_port { get; set; }
        [DataMemberAttribute]
        public bool Send_101_broadcast_synh_on_port { get; set; }
        [DataMemberAttribute]
        public byte broadcast_232_on_port { get; set; }
    }
}

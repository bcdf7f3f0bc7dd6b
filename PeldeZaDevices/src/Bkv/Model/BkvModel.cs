/*
 * Defines the data-contract classes that hold one device's configuration as plain settable
 * properties. BkvModel is the root: it extends DeviceModel and gathers lists and nested objects of
 * the other classes here, such as TGlobalEnableDisable, Theading_device with its TDevice, and
 * Thead_chanel with its TEnableDisable. The classes hold no logic. A serializer fills them when it
 * reads a byte image and reads them back when it writes one. The DataContract attributes let the
 * same objects also be stored through DataContractSerializer.
 */
using Es.Devices.Common;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Bkv.Model
{
    [DataContractAttribute]
    public class BkvModel : DeviceModel
    {
        [DataMemberAttribute]
        public List<IpAddress2> MyIP { get; set; }

        [DataMemberAttribute]
        public TGlobalEnableDisable GlobalEnableDisable { get; set; }

        [DataMemberAttribute]
        public string password { get; set; }
        [DataMemberAttribute]
        public List<TPTP_adj> PTP_adj { get; set; }
        [DataMemberAttribute]
        public string info_string { get; set; }
        [DataMemberAttribute]
        public List<string> nb_name_lan { get; set; }
        [DataMemberAttribute]
        public int shift_IRIGa_from_gps_PPS { get; set; }
        [DataMemberAttribute]
        public int shift_CPU_PPS_from_gps_PPS { get; set; }
        [DataMemberAttribute]
        public int length_of_CPU_GPS { get; set; }
        [DataMemberAttribute]
        public byte CPU_PPS_inverse { get; set; }
        [DataMemberAttribute]
        public byte TAI_UTC_offset { get; set; }

        [DataMemberAttribute]
        public Global104Config global_104eth { get; set; }
        [DataMemberAttribute]
        public IpAddress2 DebugGPS_IP { get; set; }
        [DataMemberAttribute]
        public ushort DebugGPS_udp_port { get; set; }
        [DataMemberAttribute]
        public int time_zone { get; set; }
        [DataMemberAttribute]
        public List<TNtp> Ntp { get; set; }

        [DataMemberAttribute]
        public ushort EPHEMERAL_PORT_START { get; set; }
        [DataMemberAttribute]
        public ushort EPHEMERAL_PORT_END { get; set; }

        /// <summary>
        /// TPORT_config has its own interval_send_broadcast_synh101 for each port. The V01
        /// serializer's UnPackPortConfig fills that per-port value and leaves this list untouched.
        /// </summary>
        [DataMemberAttribute]
        public List<ushort> interval_send_broadcast_synh101 { get; set; }
        /// <summary>
        /// The V01 serializer always reads exactly three entries. When writing, it pads missing
        /// slots and drops any entry after the third.
        /// </summary>
        [DataMemberAttribute]
        public List<TPORT_config> ports_config { get; set; }
        [DataMemberAttribute]
        public List<Thead_chanel> head_chanels { get; set; }
        /// <summary>
        /// The V01 layout has four fixed slots. Reading always yields four entries, and writing
        /// skips any entry past the fourth.
        /// </summary>
        [DataMemberAttribute]
        public List<TXR16L788_config> uart_roms { get; set; }
        /// <summary>
        /// The V01 layout holds up to 32 entries, preceded by a count. Extra entries are not
        /// written.
        /// </summary>
        [DataMemberAttribute]
        public List<Theading_device> heading_devices { get; set; }
        /// <summary>
        /// The V01 layout holds up to four entries. This may be null when writing, in which case
        /// the whole block is written as padding.
        /// </summary>
        [DataMemberAttribute]
        public List<Theading_104_device> heading_104_devices { get; set; }
    }
    [DataContractAttribute]
    public class TDevice
    {
        [DataMemberAttribute]
        public byte port { get; set; }
        [DataMemberAttribute]
        public byte timeout_after_receive { get; set; }
        [DataMemberAttribute]
        public bool disable_opros { get; set; }
        [DataMemberAttribute]
        public byte blockDataStructure { get; set; }
        [DataMemberAttribute]
        public bool local_time { get; set; }
    }
    [DataContractAttribute]
    public class TEnableDisable
    {
        [DataMemberAttribute]
        public bool overwrite_default_port { get; set; }      
        [DataMemberAttribute]
        public byte select_protocol { get; set; }
        [DataMemberAttribute]
        public bool disable_socket { get; set; }
        [DataMemberAttribute]
        public byte Select_eth_port { get; set; }
    }

    [DataContractAttribute]
    public class TGlobalEnableDisable
    {
        [DataMemberAttribute]
        public byte select_GPS_104 { get; set; }
        [DataMemberAttribute]
        public byte select_GPS_PTPslave { get; set; }
        [DataMemberAttribute]
        public bool IP_ENABLE_DHCP1 { get; set; }
        [DataMemberAttribute]
        public bool IP_ENABLE_NBNS1 { get; set; }
        [DataMemberAttribute]
        public bool IP_DEFAULT_NAME1 { get; set; }
        [DataMemberAttribute]
        public bool IP_ENABLE_DHCP2 { get; set; }
        [DataMemberAttribute]
        public bool IP_ENABLE_NBNS2 { get; set; }
        [DataMemberAttribute]
        public bool IP_DEFAULT_NAME2 { get; set; }
        /// <summary>
        /// TPORT_config_option has its own Send_FT3_synh_on_port, Send_101_broadcast_synh_on_port
        /// and broadcast_232_on_port for each port. The V01 serializer uses those per-port fields,
        /// not these numbered ones.
        /// </summary>
        [DataMemberAttribute]
        public bool Send_FT3_synh_on_port1 { get; set; }
        [DataMemberAttribute]
        public bool Send_FT3_synh_on_port2 { get; set; }
        [DataMemberAttribute]
        public bool Send_101_broadcast_synh_on_port1 { get; set; }
        [DataMemberAttribute]
        public byte broadcast_232_on_port1 { get; set; }
        [DataMemberAttribute]
        public bool Send_101_broadcast_synh_on_port2 { get; set; }
        [DataMemberAttribute]
        public byte broadcast_232_on_port2 { get; set; }      
        [DataMemberAttribute]
        public byte ENABLE_PRP { get; set; }
        [DataMemberAttribute]
        public byte send_PPS_on485iriga_port { get; set; }
        [DataMemberAttribute]
        public byte select_IRIGb_on485iriga_port { get; set; }
        [DataMemberAttribute]
        public byte Synh_time_without_Satellite { get; set; }
        [DataMemberAttribute]
        public byte enable_PTP { get; set; }
        [DataMemberAttribute]
        public byte Enable_P2P_ptp { get; set; }
        [DataMemberAttribute]
        public bool synh_ft3_in_local_time { get; set; }
        [DataMemberAttribute]
        public byte two_step_PTP { get; set; }
        [DataMemberAttribute]
        public byte select_PTP_slave { get; set; }
        [DataMemberAttribute]
        public byte select_cpuPPS_change_second { get; set; }
        [DataMemberAttribute]
        public byte enable_screenSaver { get; set; }
      
        [DataMemberAttribute]
        public byte enable_SimulateGPS { get; set; }
        [DataMemberAttribute]
        public byte enable_DebugGPSudp { get; set; }
        [DataMemberAttribute]
        public byte LAN_DebugGPSudp { get; set; }
        [DataMemberAttribute]
        public byte disable_PPS_t2ch3_on_gps_failure { get; set; }
        [DataMemberAttribute]
        public byte GPS_constellation { get; set; }
        [DataMemberAttribute]
        public byte GLONASS_constellation { get; set; }
        [DataMemberAttribute]
        public byte Beidou_constellation { get; set; }
        [DataMemberAttribute]
        public byte Galileo_constellation { get; set; }
        [DataMemberAttribute]
        public byte QZSS_constellation { get; set; }
    }

    [DataContractAttribute]
    public class Theading_device
    {
        [DataMemberAttribute]
        public TDevice port { get; set; } 
        [DataMemberAttribute]
        public ushort address_device { get; set; }
    }

    [DataContractAttribute]
    public class Thead_chanel
    {
        [DataMemberAttribute]
        public IpAddress2 IP { get; set; }
        [DataMemberAttribute]
        public ushort port { get; set; }
        [DataMemberAttribute]
        public ushort chanel_address { get; set; }
        [DataMemberAttribute]
        public TEnableDisable enable { get; set; }
    }
}

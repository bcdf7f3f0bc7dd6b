/*
 * Defines the settings records that are read and written through data contract serialization. Each
 * class holds public values, and most members are marked DataMember, so they appear in the
 * serialized form under their own names unless a Name is given. The records nest. Theading_device
 * carries a TDevice port and a Tlink_tuning that itself holds a Ttuning. It also carries network
 * addresses and one object per supported protocol. TGroup_descriptor carries lists of
 * Tadaptive_algoritm and Tperiodic_algoritm. Constructors fill only a few members, and data
 * contract serializers create objects without running constructors, so deserialized instances get
 * every value, including those, from the data alone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Devices.Encs.Encs3mV2.Model;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// The contract name Tglobal_104 and the member names T1, T2 and T3 are what appear in the
    /// data. The C# class and properties can be renamed without affecting stored settings, but
    /// changing these Name values would stop existing data from matching.
    /// </summary>
    [DataContract(Name = "Tglobal_104")]
    public class Iec104GlobalSettings
    {
        [DataMember]
        public byte k { get; set; }

        [DataMember]
        public byte w { get; set; }

        [DataMember(Name = "T1")]
        public UInt16 Timeout1 { get; set; }

        [DataMember(Name = "T2")]
        public UInt16 Timeout2 { get; set; }

        [DataMember(Name = "T3")]
        public UInt16 Timeout3 { get; set; }

    }

    /// <summary>
    /// Describes one group: per-group options are kept as single bytes rather than bool, and the
    /// algorithm lists and byte masks stay null until assigned because the constructor does not
    /// create them.
    /// </summary>
    [DataContract]
    public class TGroup_descriptor
    {
        [DataMember]
        public byte type { get; set; }

        [DataMember]
        public byte sign { get; set; }

        [DataMember]
        public byte use_float_to_transmit { get; set; }

        [DataMember]
        public byte not_copmress_algoritm { get; set; }

        [DataMember]
        public byte use_2bit_TC { get; set; }

        [DataMember]
        public byte gruop_in_use { get; set; }

        [DataMember]
        public byte float_for_everyone_param { get; set; }

        [DataMember]
        public byte float_ { get; set; }

        [DataMember]
        public List<Tadaptive_algoritm> adaptive_algoritm { get; set; }

        [DataMember]
        public List<Tperiodic_algoritm> periodic_algoritm { get; set; }

        [DataMember]
        public List<Tchanel_TI> chanel_TI { get; set; }

        [DataMember]
        public List<byte> TI { get; set; }

        [DataMember]
        public List<byte> mask_background { get; set; }

        [DataMember]
        public List<byte> mask100 { get; set; }

        [DataMember]
        public List<byte> mask101 { get; set; }

        [DataMember]
        public float K { get; set; }

        [DataMember]
        public string string_group_descriptor { get; set; }

        [DataMember]
        public UInt32 upper_bound { get; set; }

        [DataMember]
        public UInt32 lower_bound { get; set; }

        /// <summary>
        /// Only the display text gets a default, taken from the localized NewGroup resource; a
        /// group read back from serialized data keeps whatever text the data holds instead.
        /// </summary>
        public TGroup_descriptor()
        {
            this.string_group_descriptor = Properties.Localization.NewGroup;
        }
    }

    /// <summary>
    /// Each threshold is stored three times: as UInt16, as UInt32 under the _l suffix and as float
    /// under the _f suffix. The three are separate values, and nothing here converts between them.
    /// </summary>
    [DataContract]
    public class Tadaptive_algoritm
    {
        [DataMember]
        public byte absolut_adaptiv_algoritm { get; set; }

        [DataMember]
        public byte relative_adaptiv_algoritm { get; set; }

        [DataMember]
        public byte limit_adaptiv_algoritm { get; set; }

        [DataMember]
        public UInt16 delta_absolut { get; set; }

        [DataMember]
        public UInt32 delta_absolut_l { get; set; }

        [DataMember]
        public float delta_absolut_f { get; set; }

        [DataMember]
        public UInt16 delta_relative { get; set; }

        [DataMember]
        public UInt32 delta_relative_l { get; set; }

        [DataMember]
        public float delta_relative_f { get; set; }

        [DataMember]
        public UInt16 upper_bound { get; set; }

        [DataMember]
        public UInt32 upper_bound_l { get; set; }

        [DataMember]
        public float upper_bound_f { get; set; }

        [DataMember]
        public UInt16 lower_bound { get; set; }

        [DataMember]
        public UInt32 lower_bound_l { get; set; }

        [DataMember]
        public float lower_bound_f { get; set; }

        [DataMember]
        public List<byte> mask { get; set; }
    };

    /// <summary>
    /// Pairs a UInt16 time_transmit with a byte mask; the mask is null until assigned, since there
    /// is no constructor.
    /// </summary>
    [DataContract]
    public class Tperiodic_algoritm
    {
        [DataMember]
        public UInt16 time_transmit { get; set; }

        [DataMember]
        public List<byte> mask { get; set; }
    };

    [DataContract]
    public class Theading_device
    {
        /// <summary>
        /// Instances made in code start with non-null Tlong, password, select_TC and select_TI
        /// collections, with Tlong already passed through AddRangeMask. The port, link_tuning, IP
        /// and every protocol object stay null until assigned.
        /// </summary>
        public Theading_device()
        {
            Tlong = new List<byte>();
            Extensions.ListExtension.AddRangeMask<byte>(Tlong, 4, 0);
            this.password = new System.Collections.ObjectModel.ObservableCollection<byte>();
            this.select_TC = new System.Collections.ObjectModel.ObservableCollection<byte>();
            this.select_TI = new System.Collections.ObjectModel.ObservableCollection<byte>();
        }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Only this lower-case member is written to the data; the Port alias below reads and
        /// writes the same value and is excluded with IgnoreDataMember, so it is not stored twice.
        /// </summary>
        [DataMember]
        public TDevice port { get; set; }

        /// <summary>
        /// The same settings under the name other versions' code uses.
        /// </summary>
        [IgnoreDataMember]
        public TDevice Port { get { return port; } set { port = value; } }

        [DataMember]
        public byte type_device { get; set; }

        [DataMember]
        public UInt16 name_device { get; set; }

        [DataMember]
        public UInt16 TC_start_adr { get; set; }

        [DataMember]
        public UInt16 TCoprosa_start_adr { get; set; }

        [DataMember]
        public UInt16 TI_start_adr { get; set; }

        [DataMember]
        public UInt16 TU_start_adr { get; set; }

        [DataMember]
        public UInt16 num_TC { get; set; }

        [DataMember]
        public UInt16 num_TCoprosa { get; set; }

        [DataMember]
        public UInt16 num_TI { get; set; }

        [DataMember]
        public UInt16 num_TU { get; set; }

        [DataMember]
        public List<byte> Tlong { get; set; }

        [DataMember]
        public System.Collections.ObjectModel.ObservableCollection<byte> password { get; set; }

        [DataMember]
        public System.Collections.ObjectModel.ObservableCollection<byte> select_TC { get; set; }

        [DataMember]
        public System.Collections.ObjectModel.ObservableCollection<byte> select_TI { get; set; }

        /// <summary>
        /// A public field rather than a property; DataMember applies to fields as well, so it is
        /// serialized like the properties around it.
        /// </summary>
        [DataMember]
        public Tlink_tuning link_tuning;

        [DataMember]
        public UInt16 TCP_Keep_alive_timer { get; set; }

        [DataMember]
        public IpAddress2 IP { get; set; }

        /// <summary>
        /// The protocol-specific settings from here on are one member per device kind; unless
        /// assigned they are null, and the serializer writes them as null entries.
        /// </summary>
        [DataMember]
        public TEthernetDevice EthernetDevice { get; set; }

        [DataMember]
        public TGooseSubscriber GooseSubscriber { get; set; }

        [DataMember]
        public TIec61850Settings_Client Iec61850Client { get; set; }

        [DataMember]
        public TIec103Device Iec103Device { get; set; }

        [DataMember]
        public TSumInternalDevice SumDevice { get; set; }

        [DataMember]
        public TASDU_SPAbus SpaBusDevice { get; set; }

        [DataMember]
        public string addressAscii { get; set; }

        [DataMember]
        public Tintrnl_TC_fromTU LogicDODeviceIntrnlTsFromTU { get; set; }

        [DataMember]
        public Tintrnl_TI_fromTU LogicDODeviceIntrnlTiFromTU { get; set; }

        [DataMember]
        public Tintrnl_starterTU LogicDODeviceIntrnlStarterTU { get; set; }

        [DataMember]
        public TSnmpDevice SnmpDevice { get; set; }

        [DataMember]
        public TModbComp_zapros ModbusNewDevice { get; set; }

        [DataMember]
        public TIec101NewDevice Iec101NewDevice { get; set; }

        [DataMember]
        public TSPODES SpodesDevice { get; set; }

        [DataMember]
        public TDnp3Device Dnp3Device { get; set; }

        /// <summary>
        /// Compares the stored one-based name_device with the zero-based position index. A value of
        /// 0 gives false, and otherwise any mismatch gives true. For index 2, name_device 3 gives
        /// false and name_device 5 gives true.
        /// </summary>
        public bool IsReserving(int index)
        {
            if ((this.name_device != 0) && (this.name_device != index + 1))
                return true;
            return false;
        }
    }

    [DataContract]
    public class TDstAddress
    {
        [DataMember]
        public UInt16 Addr { get; set; }

        [DataMember]
        public UInt16 VLAN { get; set; }

        [DataMember]
        public MAC_adr MAC;

        [DataMember]
        public UInt16 APPID { get; set; }
    }

    [DataContract]
    public class Ttuning
    {
        [DataMember]
        public UInt16 Len_of_chanel_adress  { get; set; }

        [DataMember]
        public UInt16 Len_of_ASDU_adress  { get; set; }

        [DataMember]
        public UInt16 Len_of_COT  { get; set; }

        [DataMember]
        public UInt16 Len_of_element_adress  { get; set; }

        [DataMember]
        public UInt16 TU_chanel_Priority { get; set; }
    }

    [DataContract]
    public class Thead_chanel
    {
        [DataMember]
        public IpAddress2 IP { get; set; }

        [DataMember]
        public UInt16 port  { get; set; }

        [DataMember]
        public UInt16 timeout_chanel  { get; set; }

        [DataMember]
        public Tlink_tuning chanel_tuning  { get; set; }

        [DataMember]
        public TEnableDisable enable { get; set; }

        [DataMember]
        public UInt32 start_adress_TI  { get; set; }

        [DataMember]
        public UInt32 start_adress_TC  { get; set; }

        [DataMember]
        public UInt32 start_adress_TC_oprosa  { get; set; }

        [DataMember]
        public UInt32 start_adress_TU  { get; set; }

        [DataMember]
        public UInt32 start_adress_SP  { get; set; }
    }

    /// <summary>
    /// Holds the four length values twice, once inside tuning and once directly on this class; they
    /// are independent members, so setting one copy leaves the other unchanged.
    /// </summary>
    [DataContract]
    public class Tlink_tuning
    {
        [DataMember]
        public UInt16 address_device { get; set; }

        [DataMember]
        public UInt16 ASDU_address { get; set; }

        [DataMember]
        public Ttuning tuning { get; set; }

        [DataMember]
        public UInt16 Len_of_chanel_adress { get; set; }

        [DataMember]
        public UInt16 Len_of_ASDU_adress { get; set; }

        [DataMember]
        public UInt16 Len_of_COT { get; set; }

        [DataMember]
        public UInt16 Len_of_element_adress { get; set; }
    
    }

    [DataContract]
    public class TNTP_adj
    {
        [DataMember]
        public TNTPEnableDisable NTPEnableDisable { get; set; }

        [DataMember]
        public IpAddress2 NTP_multicast { get; set; }

        [DataMember]
        public MAC_adr MAC_multicast { get; set; }

        [DataMember]
        public UInt16 time_to_send_time_request { get; set; }

        [DataMember]
        public IpAddress2 NTP_server { get; set; }

        [DataMember]
        public UInt16 Overwrite_NTP_port { get; set; }
    }

    /// <summary>
    /// The four switches are stored as UInt64 values rather than bool; shift_from_UTC is a signed
    /// byte, which limits it to -128 through 127.
    /// </summary>
    [DataContract]
    public class TNTPEnableDisable
    {
        [DataMember]
        public UInt64 Send_time_request { get; set; }

        [DataMember]
        public UInt64 Receive_multicast_NTP_time { get; set; }

        [DataMember]
        public UInt64 eth1 { get; set; }

        [DataMember]
        public UInt64 Overwrite_default_NTP_port { get; set; }

        [DataMember]
        public SByte shift_from_UTC { get; set; }
    }

    /// <summary>
    /// Carries its own Ttuning, so UDP ports hold the same length and priority fields as
    /// Tlink_tuning, kept separately.
    /// </summary>
    [DataContract]
    public class TPORT_udp
    {
        [DataMember]
        public MAC_adr MAC_broadcast { get; set; }

        [DataMember]
        public UInt16 VLAN { get; set; }

        [DataMember]
        public IpAddress2 IP_broadcast { get; set; }

        [DataMember]
        public UInt16 udp_remote_port_opros  { get; set; }

        [DataMember]
        public UInt16 udp_local_port_opros  { get; set; }

        [DataMember]
        public byte use_vlan { get; set; }

        [DataMember]
        public byte send_synh_on_port { get; set; }

        [DataMember]
        public Ttuning tuning { get; set; }
    }

    /// <summary>
    /// One routing entry: destination network, mask and gateway as IpAddress2, with interface_ and
    /// use as single bytes.
    /// </summary>
    [DataContract]
    public class TRouting_Table
    {
        [DataMember]
        public IpAddress2 Dst_net { get; set; }
        [DataMember]
        public IpAddress2 net_mask { get; set; }
        [DataMember]
        public IpAddress2 GatewayIP { get; set; }
        [DataMember]
        public byte interface_ { get; set; }
        [DataMember]
        public byte use { get; set; }  
    }

    [DataContract]
    public class TTC_opr_descriptor
    {
        [DataMember]
        public List<Tperiodic_algoritm> periodic_algoritm { get; set; }

        [DataMember]
        public List<byte> mask_adaptive { get; set; }

        [DataMember]
        public List<byte> mask100 { get; set; }

        /// <summary>
        /// Both masks start empty for instances made in code, while periodic_algoritm stays null
        /// until assigned.
        /// </summary>
        public TTC_opr_descriptor()
        {
            mask_adaptive = new List<byte>();
            mask100 = new List<byte>();
        }
    }

    /// <summary>
    /// Serial port settings: baudrate is the only 32-bit value and the rest fit in a byte. The
    /// nested option record holds its own RS485_delay, separate from the one here.
    /// </summary>
    [DataContract]
    public class TXR16L788_config
    {
        [DataMember]
        public UInt32 baudrate { get; set; }

        [DataMember]
        public byte RS485_delay { get; set; }

        [DataMember]
        public byte intersymbol_time { get; set; }

        [DataMember]
        public byte RxTRG { get; set; }

        [DataMember]
        public TXR16L788_config_option option { get; set; }

        [DataMember]
        public byte wait_intersymbol_time { get; set; }
    }

    [DataContract]
    public class TXR16L788_config_option
    {
        [DataMember]
        public byte parity_enable { get; set; }

        [DataMember]
        public byte even_parity { get; set; }

        [DataMember]
        public byte send_synh_on_port { get; set; }

        [DataMember]
        public byte enable_send_on_slave { get; set; }

        [DataMember]
        public byte two_stop_bit { get; set; }

        [DataMember]
        public byte use_intersymbol_time { get; set; }

        [DataMember]
        public byte Seven_bit { get; set; }

        [DataMember]
        public byte RS485_delay { get; set; }
    }
}

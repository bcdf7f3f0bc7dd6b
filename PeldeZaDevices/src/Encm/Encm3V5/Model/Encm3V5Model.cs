/*
 * Holds a device's full configuration as a data contract: network, protocol, channel and
 * address-conversion settings. The initializers fill it in and it is serialized for storage or
 * transfer. Members tagged DataMember are serialized, and the untagged heap list is left out.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Data contract serialization only includes members marked DataMember, so an untagged member
    /// is skipped on write and left at its default on read.
    /// </summary>
    [DataContract]
    public class Encm3V5Model : DeviceModel
    {
        [DataMember]   
        public List<IpAddress2> MyIP { get; set; }

        [DataMember]   
        public TGlobalEnableDisable EnableDisable { get; set; }      

        [DataMember]   
        public string password { get; set; }

        [DataMember]   
        public TROM_gprs_settings gprs_settings { get; set; }

        [DataMember]   
        public List<TROM_gprs_settings> gprs_settings_list { get; set; }

        [DataMember]   
        public string info_string { get; set; }

        [DataMember]   
        public List<Tethernet_define> ethernet_define { get; set; }

        [DataMember]   
        public List<TRouting_Table> Routing_Table { get; set; }

        [DataMember]   
        public List<TNAT_Table> NAT_Table { get; set; }

        [DataMember]   
        public List<TNAT_Table> NAT_UDP_Table { get; set; }

        [DataMember]   
        public Tglobal_104 global_104eth { get; set; }

        [DataMember]   
        public Tglobal_104 global_104gprs { get; set; }

        [DataMember]   
        public uint TU_wait_ring_modem { get; set; }

        [DataMember]   
        public ushort EPHEMERAL_PORT_START { get; set; }

        [DataMember]   
        public ushort EPHEMERAL_PORT_END { get; set; }

        [DataMember]   
        public List<Thead_chanel> head_chanels { get; set; }

        [DataMember]   
        public List<TXR16L788_config> uart_roms { get; set; }

        [DataMember]   
        public List<TPORT_udp> Port_udp { get; set; }

        [DataMember]   
        public List<TPORT_udp_snmp> Port_udp_snmp { get; set; }

        [DataMember]   
        public List<Tudp_snmp> udp_snmp { get; set; }

        [DataMember]   
        public List<Theading_device> heading_devices { get; set; }

        [DataMember]   
        public TTC_opr_descriptor TC_opr_descriptor { get; set; }

        [DataMember]   
        public List<TNTP_adj> NTPs_adj { get; set; }

        [DataMember]   
        public TAVR AVR_adj { get; set; }

        [DataMember]   
        public List<ushort> pnt_snmp_trap_heap { get; set; }

        [DataMember]   
        public List<TSNMP_trap> pnt_snmp_trap { get; set; }

        [DataMember]   
        public Tconvert_table convert_table_TI { get; set; }

        [DataMember]   
        public Tconvert_table convert_table_TC { get; set; }

        [DataMember]   
        public Tconvert_table_TC convert_table_TC_V13 { get; set; }

        [DataMember]   
        public Tconvert_table convert_table_TC_opr { get; set; }

        [DataMember]   
        public Tconvert_table_TU convert_table_TU { get; set; }

        /// <summary>
        /// The v03 initializer fills these ON and OFF tables with 2048 entries each. The
        /// single-table convert_table_TU is not touched by any initializer shown.
        /// </summary>
        [DataMember]   
        public Tconvert_table_TU_V2 convert_table_TU_ON { get; set; }

        [DataMember]   
        public Tconvert_table_TU_V2 convert_table_TU_OFF { get; set; }

        /// <summary>
        /// Filled by InitAddressingSp with 256 identity-mapped entries.
        /// </summary>
        [DataMember]   
        public Tconvert_table_SP convert_table_SP { get; set; }

        [DataMember]   
        public List<byte> groupTI_parameters { get; set; }

        [DataMember]   
        public List<byte> groupTC_parameters { get; set; }

        [DataMember]   
        public List<TGroup_descriptor> Group_descriptor { get; set; }

        /// <summary>
        /// Groups the reserve TC, TI and TC_opr lists with the reserve TU and SP tables. The v02
        /// InitReserveAddressing replaces the whole object.
        /// </summary>
        [DataMember]   
        public Tconvert_adress_table convert_adress_table { get; set; }

        [DataMember]       
        public List<byte> indexKoeff_TI_parameters { get; set; }

        [DataMember]       
        public List<float> Koeff { get; set; }

        [DataMember]       
        public List<List<byte>> TU_ON_chanels_mask { get; set; }

        [DataMember]
        public List<List<byte>> TU_OFF_chanels_mask { get; set; }

        /// <summary>
        /// Carries no DataMember attribute, so it is not serialized and comes back null or empty
        /// after a round trip.
        /// </summary>
        public List<byte> heap { get; set; }

        [DataMember]
        public TIec61850Settings Iec61850 { get; set; }

        /// <summary>
        /// This is a public field rather than a property, but DataMember also applies to fields, so
        /// it is serialized like the properties.
        /// </summary>
        [DataMember]
        public ushort common_ask_time;

    }
}

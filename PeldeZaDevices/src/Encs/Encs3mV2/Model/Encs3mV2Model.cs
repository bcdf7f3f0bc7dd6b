/*
 * Data-contract container for the whole Encs3mV2 device configuration, including network settings,
 * channels, UARTs, devices, address-conversion tables, groups, coefficients and a nested EncsGT
 * model. Only members marked [DataMember] are written out by the data-contract serializer, and
 * this applies to both the properties and the two public fields. The class sets no values itself,
 * so every collection stays null until an initializer such as the versioned Encs3mV2 initializers
 * fills it.
 */
using PeldeZa.Devices.Encs.EncsGT.Model;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// DataContract is opt-in: a member added without [DataMember] will not be serialized.
    /// </summary>
    [DataContract]
    public class Encs3mV2Model : DeviceModel
    {
        [DataMember]
        public List<IpAddress2> MyIP { get; set; }
        [DataMember]
        public TGlobalEnableDisable EnableDisable { get; set; }
        [DataMember]
        public string password { get; set; }
        [DataMember]
        public string info_string { get; set; }
        [DataMember]
        public List<string> nb_name_lan { get; set; }
        [DataMember]
        public List <Tethernet_define> ethernet_define  { get; set; }

        [DataMember]
        public List<TRouting_Table> Routing_Table { get; set; }
        [DataMember]
        public List<TNAT_Table> NAT_Table { get; set; }                

        [DataMember]
        public List<TNAT_Table> NAT_UDP_Table { get; set; }
        [DataMember]
        public TRSTPConfig rstpcfg { get; set; }

        [DataMember]
        public List<TPTP_adj> PTP_adj { get; set; }
        [DataMember]
        public Iec104GlobalSettings global_104eth { get; set; }
        [DataMember]
        public Iec104GlobalSettings global_104gprs { get; set; }
        [DataMember]
        public UInt32 TU_wait_ring_modem { get; set; }

        /// <summary>
        /// These are public fields rather than properties; [DataMember] still includes them in
        /// serialization.
        /// </summary>
        [DataMember]
        public List<UInt32> timers_to_synh_ok;
        [DataMember]
        public UInt16 common_ask_time;

        [DataMember]
        public UInt16 EPHEMERAL_PORT_START { get; set; }
        [DataMember]
        public UInt16 EPHEMERAL_PORT_END { get; set; }

        [DataMember]
        public List<Thead_chanel>    head_chanels { get; set; }

        [DataMember]
        public List<TXR16L788_config> uart_roms { get; set; }

        [DataMember]
        public List<TVirtual_Uart_IP> Virtual_Uart_IP { get; set; }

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
        public TNTP_adj NTP_adj { get; set; }

        [DataMember]
        public List<TNTP_adj> NTPs_adj { get; set; }

        [DataMember]
        public TAVR AVR_adj { get; set; }

        [DataMember]
        public Tconvert_table convert_table_TI { get; set; }
        [DataMember]
        public Tconvert_table convert_table_TC { get; set; }
        [DataMember]
        public Tconvert_table convert_table_TC_opr { get; set; }

        /// <summary>
        /// The V15 initializer fills convert_table_TU_ON and convert_table_TU_OFF but does not set
        /// convert_table_TU.
        /// </summary>
        [DataMember]
        public Tconvert_table_TU convert_table_TU { get; set; }
        [DataMember]
        public Tconvert_table_TU_V2 convert_table_TU_ON { get; set; }
        [DataMember]
        public Tconvert_table_TU_V2 convert_table_TU_OFF { get; set; }
        /// <summary>
        /// Filled by default with 256 entries in which each local address maps to the same TU
        /// address.
        /// </summary>
        [DataMember]
        public Tconvert_table_SP    convert_table_SP    { get; set; }

        [DataMember]
        public List<Byte> groupTI_parameters { get; set; } 

        [DataMember]
        public List<Byte> groupTC_parameters { get; set; } 

        [DataMember]
        public List<TGroup_descriptor> Group_descriptor { get; set; }
     
        /// <summary>
        /// Holds the reserve TC, TI and TC_opr lists together with the reserve TU ON/OFF and SP
        /// tables, which the initializer fills with placeholder values.
        /// </summary>
        [DataMember]
        public Tconvert_adress_table convert_adress_table { get; set; }

        [DataMember]
        public List<Byte>      indexKoeff_TI_parameters { get; set; }
        [DataMember]
        public List<float>     Koeff { get; set; }

        /// <summary>
        /// One inner byte list per outer entry; both levels start as null until something assigns
        /// them.
        /// </summary>
        [DataMember]
        public List<List<Byte>> TU_ON_chanels_mask { get; set; }
        [DataMember]
        public List<List<Byte>> TU_OFF_chanels_mask { get; set; }

        [DataMember]
        public List<Byte>       heap { get; set; }

        /// <summary>
        /// A nested model from the EncsGT namespace, serialized as part of this model.
        /// </summary>
        [DataMember]
        public EncsGTModel EncsGTModel { get; set; }

        [DataMember]
        public TIec61850Settings Iec61850 { get; set; }
    }
}

/*
 * Describes a device configuration as a data contract for serialization, with scalar settings,
 * nested setting objects and many list-valued tables. Because the class is marked as a data
 * contract, only members that carry the member attribute are written and read, and every member
 * here carries it. Four table types are taken by alias from the Encs3mV2 model namespace, so this
 * model shares them with that one. The class holds no logic of its own beyond what DeviceModel
 * supplies.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using TNAT_Table = PeldeZa.Devices.Encs.Encs3mV2.Model.TNAT_Table;
using TPORT_udp_snmp = PeldeZa.Devices.Encs.Encs3mV2.Model.TPORT_udp_snmp;
using TVirtual_Uart_IP = PeldeZa.Devices.Encs.Encs3mV2.Model.TVirtual_Uart_IP;
using Tudp_snmp = PeldeZa.Devices.Encs.Encs3mV2.Model.Tudp_snmp;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Encs3mEXModel : DeviceModel
    {
        /// <summary>
        /// No list is created in this class, so each collection stays null until assigned;
        /// data-contract deserialization skips constructors, so lists missing from the input also
        /// come back null.
        /// </summary>
        [DataMember]
        public List<IpAddress2> MyIP { get; set; }

        [DataMember]
        public TGlobalEnableDisable EnableDisable { get; set; }

        [DataMember]
        public string password { get; set; }

        [DataMember]
        public string info_string { get; set; }

        [DataMember]
        public List<Tethernet_define> ethernet_define { get; set; } 

        [DataMember]
        public List<TRouting_Table> Routing_Table { get; set; } 

        /// <summary>
        /// Both NAT lists use the same aliased V2 row type, so a change to that type affects both
        /// tables and the Encs3mV2 model.
        /// </summary>
        [DataMember]
        public List<TNAT_Table> NAT_Table { get; set; } 

        [DataMember]
        public List<TNAT_Table> NAT_UDP_Table { get; set; } 


        [DataMember]
        public TRSTPConfig rstpcfg { get; set; }


        [DataMember]
        public TBackUP_IP BackUP { get; set; }

        [DataMember]
        public Iec104Settings2 global_104eth { get; set; }

        [DataMember]
        public Iec104Settings2 global_104gprs { get; set; }

        [DataMember]
        public uint TU_wait_ring_modem { get; set; }

        /// <summary>
        /// The start and end of the ephemeral port range are separate ushorts (0 to 65535), and
        /// this class does not enforce start ≤ end.
        /// </summary>
        [DataMember]
        public ushort EPHEMERAL_PORT_START { get; set; }

        [DataMember]
        public ushort EPHEMERAL_PORT_END { get; set; }

        /// <summary>
        /// This is a public field rather than a property; the member attribute still includes it in
        /// serialization under its field name.
        /// </summary>
        [DataMember]
        public List<uint> timers_to_synh_ok;

        [DataMember]
        public ushort common_ask_time;

        [DataMember]
        public List<Thead_chanel> head_chanels { get; set; }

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
        public List<NtpAdjustment> NTPs_adj { get; set; }

        [DataMember]
        public TAVR AVR_adj { get; set; } 

        [DataMember]
        public Tconvert_table convert_table_TI { get; set; }        // таблица позиций байт-цифра

        [DataMember]
        public Tconvert_table convert_table_TC { get; set; }        // таблица позиций байт-цифра

        [DataMember]
        public Tconvert_table convert_table_TC_opr { get; set; }    // таблица позиций байт-цифра

        /// <summary>
        /// The ON and OFF command tables share the V2 table type, which is distinct from the
        /// Tconvert_table used for the TI and TC tables above.
        /// </summary>
        [DataMember]
        public Tconvert_table_TU_V2 convert_table_TU_ON { get; set; } //  таблица позиций байт - цифра

        [DataMember]
        public Tconvert_table_TU_V2 convert_table_TU_OFF { get; set; } //  таблица позиций байт - цифра

        [DataMember]
        public Tconvert_table_SP convert_table_SP { get; set; } // таблица позиций байт-цифра

        [DataMember]
        public List<byte> groupTI_parameters { get; set; } //группы параметров по 8 параметров каждая

        [DataMember]
        public List<byte> groupTC_parameters { get; set; }

        [DataMember]
        public List<TGroup_descriptor> Group_descriptor { get; set; }

        [DataMember]
        public Tconvert_adress_table convert_adress_table { get; set; }   

        [DataMember]
        public List<byte> indexKoeff_TI_parameters { get; set; } //список указателей Коэффициентов для каждого ТИ

        [DataMember]
        public List<float> Koeff { get; set; } //список Коэффициентов для ТИ

        /// <summary>
        /// This is a jagged list: each inner list is a separate byte mask, and nothing here
        /// requires the inner lists to be the same length.
        /// </summary>
        [DataMember]
        public List<List<byte>> TU_ON_chanels_mask { get; set; } //массив масок 

        [DataMember]
        public List<List<byte>> TU_OFF_chanels_mask { get; set; } //массив масок

        [DataMember]
        public List<byte> heap { get; set; } //куча под команды и их параметры

        [DataMember]
        public TIec61850Settings Iec61850 { get; set; }

    }
}

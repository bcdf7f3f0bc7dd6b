/*
 * Holds a device configuration as a data contract in which every member carries DataMember, so a
 * DataContractSerializer writes all of them along with any data members of the DeviceModel base.
 * No member sets Name or Order, so each element takes the member's own name and the elements
 * follow alphabetical order after the base-class members. Renaming a member therefore changes the
 * stored format. Nothing here initializes the lists or objects, so they stay null until they are
 * assigned or filled by deserialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class EnmuModel : DeviceModel
    {
        /// <summary>
        /// This member is a field, unlike the properties around it. DataContractSerializer handles
        /// marked fields and properties alike, so the element stays common_ask_time either way.
        /// </summary>
        [DataMember]
        public ushort common_ask_time;
        [DataMember]
        public List<IpAddress2> MyIP { get; set; }
        [DataMember]
        public TGlobalEnableDisable EnableDisable { get; set; }
        [DataMember]
        public String password { get; set; }
        [DataMember]
        public String info_string { get; set; }
        [DataMember]
        public List<Tethernet_define> ethernet_define { get; set; }
        [DataMember]
        public List<TRouting_Table> Routing_Table { get; set; }
        [DataMember]
        public TRSTPConfig rstpcfg { get; set; }
        [DataMember]
        public List<TcAdjustment> PTP_adj { get; set; }
        [DataMember]
        public Iec104Global global_104eth { get; set; }
        [DataMember]
        public Iec104Global global_104gprs { get; set; }
        /// <summary>
        /// The start and end of this port range are unsigned 16-bit values, so each lies between 0
        /// and 65535.
        /// </summary>
        [DataMember]
        public UInt16 EPHEMERAL_PORT_START { get; set; }
        [DataMember]
        public UInt16 EPHEMERAL_PORT_END { get; set; }
        [DataMember]
        public List<Thead_chanel> head_chanels { get; set; }
        [DataMember]
        public List<TXR16L788_config> uart_roms { get; set; }
        [DataMember]
        public List<TPORT_udp> Port_udp { get; set; }
        [DataMember]
        public List<Theading_device> heading_devices { get; set; }
        [DataMember]
        public TTC_opr_descriptor TC_opr_descriptor { get; set; }
        /// <summary>
        /// The shift is a signed byte, so it can range from -128 to 127.
        /// </summary>
        [DataMember]
        public SByte shift_from_UTC { get; set; }
        [DataMember]
        public UInt16 TC_start_arch_out_adr { get; set; }
        [DataMember]
        public List<TcParameters> TC_adj { get; set; }
        [DataMember]
        public Tconvert_table convert_table_TI { get; set; }
        [DataMember]
        public Tconvert_table convert_table_TC { get; set; }
        [DataMember]
        public Tconvert_table convert_table_TC_opr { get; set; }
        [DataMember]
        public Tconvert_table_TU_V2 convert_table_TU_ON { get; set; }
        [DataMember]
        public Tconvert_table_TU_V2 convert_table_TU_OFF { get; set; }
        [DataMember]
        public Tconvert_table_SP convert_table_SP { get; set; }
        [DataMember]
        public List<Byte> groupTI_parameters { get; set; }
        [DataMember]
        public List<Byte> groupTC_parameters { get; set; }
        [DataMember]
        public List<TGroup_descriptor> Group_descriptor { get; set; }
        [DataMember]
        public Tconvert_adress_table convert_adress_table { get; set; }
        [DataMember]
        public List<Byte> indexKoeff_TI_parameters { get; set; }
        [DataMember]
        public List<float> Koeff { get; set; }
        [DataMember]
        public List<Byte> heap { get; set; }
        [DataMember]
        public TIec61850Settings Iec61850 { get; set; }


    }
}

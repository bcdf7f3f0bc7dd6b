/*
 * Data-contract classes that hold one EnkmV2 device configuration as a tree. EnkmV2Model is the
 * root, with nested records for modem and GSM settings, ping, polled port devices and their
 * address tables, group descriptors, head channels, groups and transmit compositions. The classes
 * have no logic. Every property is a [DataMember], so the whole tree can pass through a
 * data-contract serializer, and renaming a property changes its serialized name. Count fields are
 * stored separately from the lists beside them, and nothing here keeps the two equal.
 */
namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    /// <summary>
    /// One transmit element: four extended compositions plus two lists of standard compositions,
    /// each list paired with its own ushort amount field that is not derived from the list's Count.
    /// </summary>
    [DataContract]
    public class Tadj_tx_element
    {
        [DataMember]public Textended_group_composition adaptive_composition{get;set;}
        [DataMember]public Textended_group_composition background_composition{get;set;}
        [DataMember]public Textended_group_composition periodic_composition{get;set;}
        [DataMember]public ushort amount_100_group{get;set;}
        [DataMember]public Textended_group_composition common100_composition{get;set;}
        [DataMember]public List<Tstandart_group_composition> group_100{get;set;}
        [DataMember]public ushort amount_101_group{get;set;}
        [DataMember]public List<Tstandart_group_composition> group_101{get;set;}
    }
    [DataContract]
    public class Tstandart_group_composition
    {
        /// <summary>
        /// amount is a byte, so at most 255, while member is an unbounded list; nothing here checks
        /// member.Count against amount.
        /// </summary>
        [DataMember]public byte amount{get;set;}
        [DataMember]public List<byte> member{get;set;}
    }
    /// <summary>
    /// Same members as Tstandart_group_composition but a separate type, so converting between the
    /// two means copying amount and member by hand.
    /// </summary>
    [DataContract]
    public class Textended_group_composition
    {
        [DataMember]public byte amount{get;set;}
        [DataMember]public List<byte> member{get;set;}
    }
    [DataContract]
    public class Ttime_transmit
    {
        /// <summary>
        /// Plain bytes with no range checks, so values such as a minute above 59 are representable.
        /// </summary>
        [DataMember]public byte minute{get;set;}
        [DataMember]public byte shift{get;set;}
    }
    [DataContract]
    public class Tgroup
    {
        /// <summary>
        /// Four ushort thresholds; the class does not require lower_bound to be at most
        /// upper_bound.
        /// </summary>
        [DataMember]public ushort delta_absolut{get;set;}
        [DataMember]public ushort delta_relative{get;set;}
        [DataMember]public ushort upper_bound{get;set;}
        [DataMember]public ushort lower_bound{get;set;}
        [DataMember]public Ttime_transmit time_transmit{get;set;}
        [DataMember]public List<byte> TI{get;set;}
    }
    [DataContract]
    public class TEnableDisable
    {
        /// <summary>
        /// Every option is a byte rather than a bool, so any value from 0 to 255 fits, not just 0
        /// and 1.
        /// </summary>
        [DataMember]public byte enable_TU{get;set;}
        [DataMember]public byte enable_programming{get;set;}
        [DataMember]public byte enable_synh_time{get;set;}
        [DataMember]public byte enable_sverhadaptive{get;set;}
        [DataMember]public byte overwrite_default_port{get;set;}
        [DataMember]public byte active_socket{get;set;}
        [DataMember]public byte NT{get;set;}
        [DataMember]public byte IV{get;set;}
        [DataMember]public byte adr{get;set;}
        [DataMember]public byte group{get;set;}
        [DataMember]public byte select_protocol{get;set;}
        [DataMember]public byte disable_socket{get;set;}
        [DataMember]public byte compress_adress{get;set;}
        [DataMember]public byte Select_eth_port{get;set;}
        [DataMember]public byte close_afte10min_of_silence{get;set;}
        [DataMember]public byte send_Busy{get;set;}
    }
    [DataContract]
    public class Thead_chanel
    {
        [DataMember]public IpAddress2 enable_IP{get;set;}
        [DataMember]public ushort port{get;set;}
        [DataMember]public ushort chanel_address{get;set;}
        /// <summary>
        /// A new Thead_chanel has enable null; EnkmV2V02Initializer adds no channels, so code that
        /// creates one must also create its TEnableDisable.
        /// </summary>
        [DataMember]public TEnableDisable enable{get;set;}
    }
    [DataContract]
    public class Tchanel_descriptor
    {
        [DataMember]public byte absolut_adaptiv_algoritm{get;set;}
        [DataMember]public byte relative_adaptiv_algoritm{get;set;}
        [DataMember]public byte limit_adaptiv_algoritm{get;set;}
        [DataMember]public byte periodic_algoritm{get;set;}
        [DataMember]public byte request_100_101_enabled{get;set;}
        [DataMember]public byte background_algoritm{get;set;}
    }
    [DataContract]
    public class Tgroup_common_descriptor
    {
        [DataMember]public ushort amount_parameters{get;set;}
        [DataMember]public byte type{get;set;}
        [DataMember]public byte sign{get;set;}
    }
    [DataContract]
    public class Tgroup_descriptor
    {
        [DataMember]public Tgroup_common_descriptor common_descriptor{get;set;}
        /// <summary>
        /// The length of this list is independent of common_descriptor.amount_parameters.
        /// </summary>
        [DataMember]public List<Tchanel_descriptor> channel_descriptor{get;set;}
        [DataMember]public string GroupName{get;set;}
    }
    [DataContract]
    public class Tadress
    {
        /// <summary>
        /// Two ushort values, each in the range 0 to 65535.
        /// </summary>
        [DataMember]public ushort parameters{get;set;}
        [DataMember]public ushort group{get;set;}
    }
    [DataContract]
    public class TDevice
    {
        [DataMember]public byte port{get;set;}
        [DataMember]public byte TUmodbAdr{get;set;}
        [DataMember]public byte TUmodbVklOtkl{get;set;}
        [DataMember]public byte commercial_synh{get;set;}
        [DataMember]public byte TUmodbInverse{get;set;}
        [DataMember]public byte disable_opros{get;set;}
        [DataMember]public byte disable_synh{get;set;}
    }
    [DataContract]
    public class Theading_device
    {
        /// <summary>
        /// Holds a whole TDevice, whose own port member is a byte; on a new Theading_device this is
        /// null.
        /// </summary>
        [DataMember]public TDevice port{get;set;}
        [DataMember]public byte type_device{get;set;}
        [DataMember]public ushort address_device{get;set;}
        /// <summary>
        /// No fixed length is enforced here.
        /// </summary>
        [DataMember]public List<byte> password{get;set;}
        [DataMember]public List<Tadress> convert_table{get;set;}
    }
    [DataContract]
    public class Ttime_refresh
    {
        [DataMember]public ushort time_refresh{get;set;}
    }
    [DataContract]
    public class TMessage
    {
        /// <summary>
        /// Embeds a full TAnswer (length byte plus string), not an index into EnkmV2Model.Answers.
        /// </summary>
        [DataMember]public TAnswer Mess{get;set;}
        [DataMember]public byte new_status{get;set;}
        [DataMember]public ushort message_timeout{get;set;}
    }
    [DataContract]
    public class Tselect_state_sokets
    {
        [DataMember]public byte num_answer{get;set;}
        [DataMember]public ushort time_to_next_command{get;set;}
        [DataMember]public byte new_status{get;set;}
    }
    [DataContract]
    public class TCommand
    {
        /// <summary>
        /// command_length is kept apart from command_send and not computed from it; as a byte it
        /// cannot record a length above 255.
        /// </summary>
        [DataMember]public byte command_length{get;set;}
        [DataMember]public string command_send{get;set;}
        [DataMember]public byte count_to_reset{get;set;}
        [DataMember]public ushort command_timeout{get;set;}
        /// <summary>
        /// Null on a new TCommand, so create the list before adding transitions.
        /// </summary>
        [DataMember]public List<Tselect_state_sokets> select_next_state{get;set;}
    }
    [DataContract]
    public class TAnswer
    {
        /// <summary>
        /// Like command_length, this byte is set independently of answer_rec.
        /// </summary>
        [DataMember]public byte answer_length{get;set;}
        [DataMember]public string answer_rec{get;set;}
    }
    [DataContract]
    public class Tprogramming_Wismo
    {
        [DataMember]public byte PPP_state{get;set;}
        [DataMember]public byte RING_state{get;set;}
        [DataMember]public byte close_soket{get;set;}
        [DataMember]public byte wait_Ring_state{get;set;}
        [DataMember]public ushort timeout_min{get;set;}
        /// <summary>
        /// EnkmV2V02Initializer fills this with 32 zero bytes, whereas the other lists it creates
        /// start empty.
        /// </summary>
        [DataMember]public List<byte> command_doing{get;set;}
    }
    [DataContract]
    public class TPing
    {
        [DataMember]public byte enable_PING{get;set;}
        [DataMember]public byte ping_time{get;set;}
        [DataMember]public byte ping_wait_time{get;set;}
        [DataMember]public byte unanswer_ping{get;set;}
        [DataMember]public byte progressive_reset{get;set;}
        [DataMember]public byte reset_time{get;set;}
        /// <summary>
        /// EnkmV2V02Initializer creates this address when it builds Ping, so it is non-null in a
        /// fresh model.
        /// </summary>
        [DataMember]public IpAddress2 PING_adr{get;set;}
    }
    [DataContract]
    public class THardware_config
    {
        /// <summary>
        /// Each switch here is a 32-bit uint, unlike the byte flags elsewhere.
        /// </summary>
        [DataMember]public uint Disable_GPS{get;set;}
        [DataMember]public uint Disable_RTC_and_FRAM{get;set;}
        [DataMember]public uint Disable_ethernet{get;set;}
        [DataMember]public uint Disable_PLC{get;set;}
        [DataMember]public uint Disable_RF433{get;set;}
        [DataMember]public uint Disable_485_second{get;set;}
        [DataMember]public uint Disable_TC{get;set;}
        [DataMember]public uint Disable_current{get;set;}
        [DataMember]public uint Select_two_current{get;set;}
    }
    [DataContract]
    public class Tcsd_gprs
    {
        [DataMember]public byte select0506_skvoznoi{get;set;}
        [DataMember]public byte enable_104{get;set;}
        [DataMember]public byte enable_GSM_to_485{get;set;}
        [DataMember]public byte enable_directGSM_485{get;set;}
        [DataMember]public byte enable_log_ppp_packets{get;set;}
        [DataMember]public byte enable_log_IPppp_packets{get;set;}
    }
    [DataContract]
    public class EnkmV2Model : DeviceModel
    {
        [DataMember]public uint TCP_without_receive_Timeout{get;set;}
        [DataMember]public Tcsd_gprs csd_gprs{get;set;}
        [DataMember]public string string_of_location{get;set;}
        [DataMember]public string user_name_string{get;set;}
        [DataMember]public string password_string{get;set;}
        [DataMember]public byte repeat_answer{get;set;}
        [DataMember]public byte reset_command{get;set;}
        [DataMember]public uint BaudRateGSM{get;set;}
        /// <summary>
        /// The initializer leaves this empty; the class fixes no number of entries.
        /// </summary>
        [DataMember]public List<uint> BaudRate485{get;set;}
        [DataMember]public uint TIMEOUT_TCP_MODBUS{get;set;}
        /// <summary>
        /// numb_of_answer, numb_of_command and numb_of_message are separate from Answers, Commands
        /// and Messages; after editing a list, update the matching number as well.
        /// </summary>
        [DataMember]public ushort numb_of_answer{get;set;}
        [DataMember]public ushort numb_of_command{get;set;}
        [DataMember]public ushort numb_of_message{get;set;}
        /// <summary>
        /// The only signed field in the model, so it can hold negative values from -32768 to 32767.
        /// </summary>
        [DataMember]public short shift_from_UTC{get;set;}
        [DataMember]public TPing Ping{get;set;}
        [DataMember]public byte RING_timeout{get;set;}
        [DataMember]public byte NO_CARRIER_answer{get;set;}
        [DataMember]public uint TU_wait_ring_modem{get;set;}
        [DataMember]public Tprogramming_Wismo programming_Wismo{get;set;}
        [DataMember]public List<TAnswer> Answers{get;set;}
        [DataMember]public List<TCommand> Commands{get;set;}
        [DataMember]public List<TMessage> Messages{get;set;}
        [DataMember]public uint TIMER1{get;set;}
        [DataMember]public uint TIMER2{get;set;}
        [DataMember]public uint TIMER3{get;set;}
        /// <summary>
        /// The class does not require EPHEMERAL_PORT_START to be at most EPHEMERAL_PORT_END.
        /// </summary>
        [DataMember]public ushort EPHEMERAL_PORT_START{get;set;}
        [DataMember]public ushort EPHEMERAL_PORT_END{get;set;}
        [DataMember]public byte max_numbr_of_message{get;set;}
        [DataMember]public byte numbr_of_uncon_message{get;set;}
        [DataMember]public IpAddress2 MyIP_Eth{get;set;}
        [DataMember]public Ttime_refresh time_refresh{get;set;}
        /// <summary>
        /// amount_devices and amount_of_group follow the same pattern: they sit beside port_devices
        /// and group_descriptors and are not computed from their Count.
        /// </summary>
        [DataMember]public ushort amount_devices{get;set;}
        [DataMember]public List<Theading_device> port_devices{get;set;}
        [DataMember]public ushort amount_of_group{get;set;}
        [DataMember]public List<Tgroup_descriptor> group_descriptors{get;set;}
        /// <summary>
        /// head_chanels, groups and transmit_elements have no count field of their own here; the
        /// initializer creates all three empty.
        /// </summary>
        [DataMember]public List<Thead_chanel> head_chanels{get;set;}
        [DataMember]public List<Tgroup> groups{get;set;}
        [DataMember]public List<Tadj_tx_element> transmit_elements{get;set;}
    }
}

/*
 * Plain data classes for parts of the Encs3mEX configuration: routing-table entries, sequences of
 * internal parameters and TC entries, SP and TU starter settings, tuning lengths and serial-port
 * settings. They hold no logic. Their DataContract and DataMember attributes decide what
 * DataContractJsonSerializer, the serializer the driver uses for the JSON form of the model, reads
 * and writes. Some types nest: TSumInternalDevice holds a Tsumm_TC and a Tsumm_parameters, each
 * with a list of sequence entries, and TXR16L788_config holds its option block. Byte and ushort
 * members limit each setting to 0–255 or 0–65535.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// One route: three IpAddress2 values plus the interface_ and use bytes; the trailing
    /// underscore keeps interface_ apart from the C# keyword.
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
    };

    /// <summary>
    /// There is no constructor, so Adr_element and Adr_element2 stay null until assigned; each
    /// entry carries a long and a float coefficient, each with a B companion.
    /// </summary>
    [DataContract]
    public class TSequence_internal_parameters
    {
        [DataMember]
        public byte num_internal_parameters { get; set; }
        [DataMember]
        public byte float_group { get; set; }
        [DataMember]
        public byte delitel { get; set; }
        [DataMember]
        public int long_koeff { get; set; }
        [DataMember]
        public float float_koeff { get; set; }
        [DataMember]
        public int long_koeffB { get; set; }
        [DataMember]
        public float float_koeffB { get; set; }
        [DataMember]
        public List<ushort> Adr_element { get; set; }
        [DataMember]
        public List<TSequence_internal_parameters_Adr_element> Adr_element2 { get; set; }
    };

    /// <summary>
    /// The class has no DataContract attribute, so DataContractJsonSerializer handles it as a plain
    /// type and writes its public fields; both fields here are public.
    /// </summary>
    public class TSequence_internal_parameters_Adr_element
    {
        [DataMember]
        public ushort Adr_element;
        [DataMember]
        public byte descriptor;
    }

    /// <summary>
    /// The constructor gives Adr_element an empty list for objects built in code.
    /// DataContractJsonSerializer does not run constructors, so after a JSON read the list is
    /// whatever the JSON holds, or null if the member is absent.
    /// </summary>
    [DataContract]
    public class TSequence_internal_TC
    {
        public TSequence_internal_TC()
        {
            Adr_element = new List<ushort>();
        }

        [DataMember]
        public byte num_internal_TC { get; set; }
        [DataMember]
        public byte init_TC { get; set; }
        [DataMember]
        public byte invert_input_TC { get; set; }
        [DataMember]
        public byte deistvie { get; set; }
        [DataMember]
        public byte invert_output_TC { get; set; }
        [DataMember]
        public byte get_TC_from_TC_oprosa { get; set; }
        [DataMember]
        public byte time_deistvie { get; set; }
        [DataMember]
        public List<ushort> Adr_element { get; set; }
    };

    [DataContract]
    public class TSPConfig
    {
        [DataMember]
        public ushort out_adr { get; set; }
        [DataMember]
        public byte module { get; set; }
        [DataMember]
        public byte float_group { get; set; }
        [DataMember]
        public byte sign { get; set; }
        [DataMember]
        public byte mode { get; set; }
        [DataMember]
        public float thershold_hi { get; set; }
        [DataMember]
        public float thershold { get; set; }
        [DataMember]
        public float histeresis { get; set; }
    }

    /// <summary>
    /// Sixteen ushort members: four for the address and inversion of TCdevice and TCmust_be, then
    /// two mirrored groups of six for TU on and TU off, in the same order.
    /// </summary>
    [DataContract]
    public class TstarterTU
    {
        [DataMember]
        public ushort out_adr_TCdevice { get; set; }
        [DataMember]
        public ushort invert_TCdevice { get; set; }
        [DataMember]
        public ushort out_adr_TCmust_be { get; set; }
        [DataMember]
        public ushort invert_TCmust_be { get; set; }
        [DataMember]
        public ushort adr_TU_on { get; set; }
        [DataMember]
        public ushort ignore_TUon { get; set; }
        [DataMember]
        public ushort use_reserv_table_TUon { get; set; }
        [DataMember]
        public ushort use_table_TUon_TABLEoff { get; set; }
        [DataMember]
        public ushort invert_TUon { get; set; }
        [DataMember]
        public ushort use_ustavka_when_TUon { get; set; }
        [DataMember]
        public ushort adr_TU_off { get; set; }
        [DataMember]
        public ushort ignore_TUoff { get; set; }
        [DataMember]
        public ushort use_reserv_table_TUoff { get; set; }
        [DataMember]
        public ushort use_table_TUoff_TABLEon { get; set; }
        [DataMember]
        public ushort invert_TUoff { get; set; }
        [DataMember]
        public ushort use_ustavka_when_TUoff { get; set; }
    }

    /// <summary>
    /// Neither property is set here, so both stay null until assigned, unlike the lists inside
    /// Tsumm_TC and Tsumm_parameters.
    /// </summary>
    [DataContract]
    public class TSumInternalDevice
    {
        [DataMember]
        public Tsumm_TC summ_TC { get; set; }
        [DataMember]
        public Tsumm_parameters summ_parameters { get; set; }
    }

    [DataContract]
    public class Tsumm_parameters
    {
        public Tsumm_parameters()
        {
            index_Sequence_internal_parameters = new List<TSequence_internal_parameters>();
        }
        /// <summary>
        /// The count is a byte kept beside the list; nothing in this class ties it to the list's
        /// Count, and it cannot exceed 255.
        /// </summary>
        [DataMember]
        public byte num_summ_parameters { get; set; }
        [DataMember]
        public List<TSequence_internal_parameters> index_Sequence_internal_parameters { get; set; }
    }

    [DataContract]
    public class Tsumm_TC
    {
        public Tsumm_TC()
        {
            index_Sequence_internal_TC = new List<TSequence_internal_TC>();
        }

        [DataMember]
        public byte num_summ_TC { get; set; }
        [DataMember]
        public List<TSequence_internal_TC> index_Sequence_internal_TC { get; set; }
    }

    /// <summary>
    /// The constructor creates mask_adaptive and mask100 but not periodic_algoritm, which stays
    /// null for objects built in code.
    /// </summary>
    [DataContract]
    public class TTC_opr_descriptor
    {
        public TTC_opr_descriptor()
        {
            mask_adaptive = new List<byte>();
            mask100 = new List<byte>();
        }

        [DataMember]
        public List<Tperiodic_algoritm> periodic_algoritm { get; set; }
        [DataMember]
        public List<byte> mask_adaptive { get; set; }
        [DataMember]
        public List<byte> mask100 { get; set; }
    }
    /// <summary>
    /// Four Len_of values and TU_chanel_Priority, each a ushort limited to 0–65535.
    /// </summary>
    [DataContract]
    public class Ttuning
    {
        [DataMember]
        public ushort Len_of_chanel_adress { get; set; }
        [DataMember]
        public ushort Len_of_ASDU_adress { get; set; }
        [DataMember]
        public ushort Len_of_COT { get; set; }
        [DataMember]
        public ushort Len_of_element_adress { get; set; }
        [DataMember]
        public ushort TU_chanel_Priority { get; set; }
    }

    /// <summary>
    /// The constructor always creates the option block, so objects built in code can set option
    /// fields at once; a JSON read skips the constructor.
    /// </summary>
    [DataContract]
    public class TXR16L788_config
    {
        public TXR16L788_config()
        {
            option = new TXR16L788_config_option();
        }

        [DataMember]
        public uint baudrate { get; set; }
        /// <summary>
        /// This is a separate member from option.RS485_delay; the two bytes share a name but sit on
        /// different objects.
        /// </summary>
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

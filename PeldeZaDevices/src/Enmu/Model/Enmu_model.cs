/*
 * Declares the configuration records for the devices as plain property bags marked DataContract,
 * so a DataContract-aware serializer writes and reads only the members that carry DataMember. The
 * tables nest by reference: an address table holds raw address lists plus TU_V2 and SP conversion
 * tables, a sum table holds lists of sequence records, and a group descriptor holds adaptive,
 * periodic and TI channel lists. The classes hold no logic. Their only behaviour is constructors
 * that create some collections or set defaults, and alias properties that read and write the same
 * storage as a serialized member. No type shares state with another and no call order is needed,
 * but any collection a constructor does not create stays null until it is assigned.
 */
using Belvovex.Common;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Carries four 16-bit masks next to two byte fields. The class never applies the masks, so how
    /// XorMask, AndMask, OrMask and UseMask combine is decided by whatever reads this record.
    /// </summary>
    [DataContract]
    public class AvrTelecommandConfig
    {
        [DataMember]
        public byte lokal_adr_device { get; set; }
        [DataMember]
        public byte lokal_TC_of_device { get; set; }
        [DataMember]
        public ushort XorMask { get; set; }
        [DataMember]
        public ushort AndMask { get; set; }
        [DataMember]
        public ushort OrMask { get; set; }
        [DataMember]
        public ushort UseMask { get; set; }
    } 
    /// <summary>
    /// Has no constructor, so a new instance has the 16-bit output address, the one-byte command
    /// and flag fields, and the 16-bit timeout all at 0.
    /// </summary>
    [DataContract]
    public class AvrTelecontrolOutput
    {
        [DataMember]
        public ushort TU_out_adr { get; set; }
        [DataMember]
        public byte command { get; set; }
        [DataMember]
        public byte DscFlag { get; set; }
        [DataMember]
        public byte QuFlag { get; set; }
        [DataMember]
        public ushort timeout { get; set; }
    }
    /// <summary>
    /// Таблица маски
    /// </summary>
    [DataContract]
    public class  Tchanel_TI
    {
        /// <summary>
        /// The class has no constructor, so Indications and Mask start null and must be assigned
        /// before entries are added.
        /// </summary>
        [DataMember]
        public List<byte> Indications{ get; set; }
        [DataMember]
        public List<byte> Mask { get; set; }
        /// <summary>
        /// Indications and Mask under the names the serializer and parser use.
        /// </summary>
        public List<byte> TI { get => Indications; set => Indications = value; }
        /// <summary>
        /// Neither TI nor mask carries DataMember, so DataContract serialization writes only
        /// Indications and Mask. Each alias returns the same list reference as its backing member,
        /// so an Add through one is seen through the other.
        /// </summary>
        public List<byte> mask { get => Mask; set => Mask = value; }
    }
    /// <summary>
    /// Таблица асинхронной передачи
    /// </summary>
    [DataContract]
    public class Tconvert_adress_table
    {
        /// <summary>
        /// Three flat lists of 16-bit addresses, each value in the range 0 to 65535. Nothing limits
        /// their length or keeps them in step with one another.
        /// </summary>
        [DataMember]
        public List<UInt16> reserv_adress_TI { get; set; }
        [DataMember]
        public List<UInt16> reserv_adress_TC { get; set; }
        [DataMember]
        public List<UInt16> reserv_adress_TC_opr { get; set; }
        [DataMember]
        public Tconvert_table_TU_V2 reserv_convert_adress_TU_ON { get; set; }
        [DataMember]
        public Tconvert_table_TU_V2 reserv_convert_adress_TU_OFF { get; set; }

        /// <summary>
        /// The constructor below does not create this member, so on a new instance it is null while
        /// the other five are empty containers.
        /// </summary>
        [DataMember]
        public Tconvert_table_SP reserv_convert_adress_SP { get; set; }
       
        /// <summary>
        /// Creates empty containers so callers can Add without null checks. DataContractSerializer
        /// does not run constructors when it deserializes, so a member absent from the data comes
        /// back null regardless of this code.
        /// </summary>
        public  Tconvert_adress_table()
        {
            reserv_adress_TI = new List<ushort>();
            reserv_adress_TC = new List<ushort>();
            reserv_adress_TC_opr = new List<ushort>();
            reserv_convert_adress_TU_ON = new Tconvert_table_TU_V2();
            reserv_convert_adress_TU_OFF = new Tconvert_table_TU_V2();
        }
    }
    /// <summary>
    /// Wraps a single list of address/mask entries, which the constructor creates empty.
    /// </summary>
    [DataContract]
    public class Tconvert_table
    {
        [DataMember]
        public List<Tconvert_adress_mask> convert_adress_mask { get; set; }
       
        public Tconvert_table()
        {
            convert_adress_mask = new List<Tconvert_adress_mask> ();
        }
    }
    /// <summary>
    /// Таблица адресов передаваемых ТС с новым разбиением адресов
    /// </summary>
    [DataContract]
    public class Tconvert_adress_mask
    {
        [DataMember]
        public ushort  adress { get; set; }
        /// <summary>
        /// The lowercase mask alias below has no DataMember, so only Mask is written out. Both
        /// names refer to the same list.
        /// </summary>
        [DataMember]
        public List<byte> Mask { get; set; }
        /// <summary>Mask under the name the serializer and parser use.</summary>
        public List<byte> mask { get => Mask; set => Mask = value; }
        
        /// <summary>
        /// A fresh entry gets adress 0xffff, the largest ushort value (65535), and a Mask of 16
        /// entries that are each 1. DataContractSerializer skips this constructor, so a
        /// deserialized entry missing these members has adress 0 and a null Mask instead.
        /// </summary>
        public Tconvert_adress_mask()
        {
            adress =0xffff;
            Mask = new List<byte>() { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        }

    }
    /// <summary>
    /// Таблица адресов передаваемых СП с новым разбиением адресов
    /// </summary>
    [DataContract]
    public class Tconvert_table_SP
    {
        /// <summary>
        /// Uses ObservableCollection rather than List, so adding, removing or replacing an entry
        /// raises CollectionChanged for any listener. The List members elsewhere in this file do
        /// not do this.
        /// </summary>
        [DataMember]
        public System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP> convert_adress_SP { get; set; }

        public Tconvert_table_SP()
        {
            convert_adress_SP = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP>();
        }
    }
    /// <summary>
    /// Таблица адресов ТУ с новым разбиением адресов
    /// </summary>
    [DataContract]
    public class Tconvert_table_TU
    {
        /// <summary>
        /// Has the same shape and member name as Tconvert_table_TU_V2 but a different element type.
        /// The address table uses only the V2 form for its TU_ON and TU_OFF members.
        /// </summary>
        [DataMember]
        public System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU> convert_adress_TU { get; set; }

        public Tconvert_table_TU()
        {
            convert_adress_TU = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU>();
        }
    }
    /// <summary>
    /// Таблица адресов ТУ с новым разбиением адресов
    /// </summary>
    [DataContract]
    public class Tconvert_table_TU_V2
    {
        [DataMember]
        public System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU_V2> convert_adress_TU { get; set; }

        public Tconvert_table_TU_V2()
        {
            convert_adress_TU = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_TU_V2>();
        }
    }
    /// <summary>
    /// Stores three byte fields, each 0 to 255, and a 16-bit address, 0 to 65535. With no
    /// constructor, all four start at 0.
    /// </summary>
    [DataContract]
    public class Tconvert_adress_TU_V2
    {
        [DataMember]
        public byte lokal_adr { get; set; }
        [DataMember]
        public byte Time { get; set; }
        [DataMember]
        public byte Invert { get; set; }
        [DataMember]
        public ushort adress_TU { get; set; }
    }
    /// <summary>
    /// Параметры для устройства
    /// <remarks>VirtualMaster.c</remarks>
    /// </summary>
    [DataContract]
    public class TDevice
    {
        /// <summary>
        /// The lowercase port alias below has no DataMember, so serialized data holds only Port.
        /// Writing either name changes the same value.
        /// </summary>
        [DataMember]
        public byte Port { get; set; }
        /// <summary>
        /// Port under the name the serializer and parser use.
        /// </summary>
        public byte port { get => Port; set => Port = value; }
        [DataMember]
        public byte timeout_after_receive { get; set; }
        [DataMember]
        public byte disable_opros { get; set; }
        [DataMember]
        public byte enable101 { get; set; }	//иногда отдельно может включаться
        [DataMember]
        public byte disable_synh { get; set; }	//запретить команду синхронизации времени	0/1
        [DataMember]
        public byte far_device_mask_OR { get; set; }//для 104 - только загружаются
        [DataMember]
        public byte TC_opr_disable { get; set; }
        //для GOOSE - только загружается
        [DataMember]
        public byte ignorVLAN { get; set; }
        /// <summary>
        /// ignorVLAN, useSrcAddr and enableTestMode also exist on TGooseSubscriber under the same
        /// names. They are separate members, so setting one here leaves the subscriber's value
        /// unchanged.
        /// </summary>
        [DataMember]
        public byte useSrcAddr { get; set; }
        [DataMember]
        public byte enableTestMode { get; set; }//иногда отдельно может включаться
        [DataMember]
        public byte enable100_gr1 { get; set; }	//Для spor101
        [DataMember]
        public byte nomer100_gr { get; set; }
    }
    /// <summary>
    /// Declares the same nine members, with the same names and types, as TcParameters. The two are
    /// unrelated types, so moving values between them means copying each member by hand.
    /// </summary>
    [DataContract]
    public class TcAdjustment
    {
        [DataMember]
        public float TC_OFF_Voltage { get; set; }
        [DataMember]
        public float TC_ON_Voltage { get; set; }
        [DataMember]
        public float Inrush_re_arm_Voltage { get; set; }
        [DataMember]
        public float Inrush_current_Voltage { get; set; }		//приводимый к секундам
        [DataMember]
        public byte duty_cycle_inrush_current { get; set; }	//в процентах
        [DataMember]
        public byte Inrush_current_time { get; set; }
        [DataMember]
        public byte Inrush_current { get; set; }
        [DataMember]
        public byte Bias_current { get; set; }
        [DataMember]
        public byte enable_FAST_mode { get; set; }
    }
    /// <summary>
    /// Параметры RSTP
    /// </summary>
    [DataContract]
    public class TRSTPConfig
    {
        /// <summary>
        /// The five bridge settings are bytes, so each is limited to 0 to 255. Wider values cannot
        /// be stored here.
        /// </summary>
        [DataMember]
        public byte bridgePriority { get; set; }
        [DataMember]
        public byte helloTime { get; set; }
        [DataMember]
        public byte forwardingDelay { get; set; }
        [DataMember]
        public byte maxAge { get; set; }
        [DataMember]
        public byte txHoldCount { get; set; }
        [DataMember]
        public List<TRSTPPortConfig> portConfig{ get; set; }

        /// <summary>
        /// portConfig starts empty. Nothing ties the number of entries to any port count, so
        /// callers add one entry per port themselves.
        /// </summary>
        public TRSTPConfig()
        {
            portConfig = new List<TRSTPPortConfig>();
        }
    }

    /// <summary>
    /// Six 32-bit unsigned settings for one port. With no constructor, all start at 0.
    /// </summary>
    [DataContract]
    public class TRSTPPortConfig
    {
        [DataMember]
        public uint pathCost { get; set; }
        [DataMember]
        public uint autoCost { get; set; }
        [DataMember]
        public uint priority { get; set; }
        [DataMember]
        public uint PointToPoint { get; set; }
        [DataMember]
        public uint adminEdge { get; set; }
        [DataMember]
        public uint autoEdge { get; set; }
    }
    /// <summary>
    /// Внутренние суммирующие параметры
    /// </summary>
    [DataContract]
    public class TSequence_internal_parameters
    {
        [DataMember]
        public UInt16 zagolovok  { get; set; }
        [DataMember]
        public byte num_internal_parameters{ get; set; }
        [DataMember]
        public byte float_group { get; set; }
        [DataMember]
        public byte delitel { get; set; }
        /// <summary>
        /// long_koeff (a 32-bit int) and float_koeff are independent. Nothing here keeps them
        /// consistent, so whichever one a reader uses has to be set on its own.
        /// </summary>
        [DataMember]
        public int long_koeff { get; set; }
        [DataMember]
        public float float_koeff { get; set; }
        /// <summary>
        /// Adr_element starts empty. num_internal_parameters is a separate byte that is not derived
        /// from the list's Count and is not updated when entries are added.
        /// </summary>
        [DataMember]
        public List<UInt16> Adr_element { get; set; }


        public TSequence_internal_parameters()
        { Adr_element = new List<ushort>(); }
    }
    /// <summary>
    /// Внутренние суммирующие ТС
    /// </summary>
    [DataContract]
    public class TSequence_internal_TC
    {
        
        [DataMember]
        public byte num_internal_TC{ get; set; }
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
        /// <summary>
        /// As in the other sequence records, Adr_element is created empty, and the byte fields
        /// above are stored separately from it.
        /// </summary>
        [DataMember]
        public List<UInt16> Adr_element { get; set; }


        public TSequence_internal_TC()
        { Adr_element = new List<ushort>(); }
    }

    /// <summary>
    /// Внутренние суммирующие измерения
    /// </summary>
    [DataContract]
    public class Tsumm_parameters
    {
        /// <summary>
        /// num_summ_parameters is a byte, at most 255, and is stored apart from the list below.
        /// Adding or removing list entries does not change it.
        /// </summary>
        [DataMember]
        public byte num_summ_parameters { get; set; }
        [DataMember]
        public List <TSequence_internal_parameters> index_Sequence_internal_parameters  { get; set; }

        public Tsumm_parameters()
        {
            index_Sequence_internal_parameters = new List<TSequence_internal_parameters>();
        }
    }
    /// <summary>
    /// Внутренние суммирующие ТУ
    /// </summary>
    [DataContract]
    public class TSequence_internal_TU
    {
  
        [DataMember]
        public byte num_internal_TU { get; set; }
        /// <summary>
        /// Adr_element is created empty by the constructor. num_internal_TU is a separate byte that
        /// is not tied to its length.
        /// </summary>
        [DataMember]
        public List<UInt16> Adr_element { get; set; }
 
        public TSequence_internal_TU()
        { Adr_element = new List<ushort>(); }
    }
    /// <summary>
    /// Внутренние телесигналы
    /// </summary>
    [DataContract]
    public class Tsumm_TC
    {
        /// <summary>
        /// num_summ_TC is a byte kept apart from index_Sequence_internal_TC. The list has no
        /// 255-entry limit of its own.
        /// </summary>
        [DataMember]
        public byte num_summ_TC { get; set; }
        [DataMember]
        public List<TSequence_internal_TC> index_Sequence_internal_TC { get; set; }

        public Tsumm_TC()
        {
            index_Sequence_internal_TC = new List<TSequence_internal_TC>();
        }
    }

    [DataContract]
    public class TcParameters
    {
        /// <summary>
        /// Duplicates the members of TcAdjustment exactly. An instance of one cannot be assigned
        /// where the other is expected.
        /// </summary>
        [DataMember]
        public float TC_OFF_Voltage { get; set; }
        [DataMember]
        public float TC_ON_Voltage { get; set; }
        [DataMember]
        public float Inrush_re_arm_Voltage { get; set; }
        [DataMember]
        public float Inrush_current_Voltage { get; set; }		//приводимый к секундам
        [DataMember]
        public byte duty_cycle_inrush_current { get; set; }	//в процентах
        [DataMember]
        public byte Inrush_current_time { get; set; }
        [DataMember]
        public byte Inrush_current { get; set; }
        [DataMember]
        public byte Bias_current { get; set; }
        [DataMember]
        public byte enable_FAST_mode { get; set; }
    }
    /// <summary>
    ///  Исходящий адрес для GOOSE
    /// </summary>
    [DataContract]
    public class TDstAddress
    {
        /// <summary>
        /// Three 16-bit values, each 0 to 65535. TGooseSubscriber.DstAddress holds one of these and
        /// is null until assigned.
        /// </summary>
        [DataMember]
        public ushort Addr { get; set; }
        [DataMember]
        public ushort VLAN { get; set; }
        [DataMember]
        public ushort APPID { get; set; }
    }
    /// <summary>
    /// Параметры разрешения/запрещения
    /// </summary>
    [DataContract]
    public class TEnableDisable
    {
        /// <summary>
        /// Every member is a 64-bit unsigned value, and the class has no defaults or helpers. Any
        /// meaning given to the values lives in the code that reads them.
        /// </summary>
        [DataMember]
        public UInt64 enable_TU { get; set; }
        [DataMember]
        public UInt64 enable_programming { get; set; }
        [DataMember]
        public UInt64 enable_synh_time { get; set; }
        [DataMember]
        public UInt64 enable_sverhadaptive { get; set; }
        [DataMember]
        public UInt64 overwrite_default_port { get; set; }
        [DataMember]
        public UInt64 active_socket { get; set; }
        [DataMember]
        public UInt64 NetworkTime { get; set; }
        [DataMember]
        public UInt64 InvalidFlag { get; set; }
        /// <summary>
        /// NetworkTime and InvalidFlag under the names the serializer uses.
        /// </summary>
        public UInt64 NT { get => NetworkTime; set => NetworkTime = value; }
        /// <summary>
        /// NT and IV carry no DataMember, so serialized output holds NetworkTime and InvalidFlag
        /// only. Setting NT changes NetworkTime directly.
        /// </summary>
        public UInt64 IV { get => InvalidFlag; set => InvalidFlag = value; }
        [DataMember]
        public UInt64 enable_keep_alive { get; set; }
        [DataMember]
        public UInt64 select_interface { get; set; }
        [DataMember]
        public UInt64 select_protocol { get; set; }
        [DataMember]
        public UInt64 disable_chanel { get; set; }
        [DataMember]
        public UInt64 Select_port { get; set; }
        [DataMember]
        public UInt64 Disable_background_TI { get; set; }
        [DataMember]
        public UInt64 Disable_background_TC { get; set; }
        [DataMember]
        public UInt64 Enable_compress_tx_algoritm { get; set; }
        [DataMember]
        public UInt64 enable_adaptive_tc_oprosa { get; set; }
        [DataMember]
        public UInt64 Disable_background_quality { get; set; }
        [DataMember]
        public UInt64 far_chanel_mask_AND { get; set; }
        [DataMember]
        public UInt64 far_chanel_mask_OR { get; set; }
        [DataMember]
        public UInt64 modbus_long_send { get; set; }
        [DataMember]
        public UInt64 enable_direct_TU { get; set; }
        [DataMember]
        public UInt64 cut_time_from_TC_ti { get; set; }
        [DataMember]
        public UInt64 cut_time_from_TII_ti { get; set; }
        [DataMember]
        public UInt64 select_adr_out_table { get; set; }
        [DataMember]
        public UInt64 archive_TI_chanel { get; set; }
        [DataMember]
        public UInt64 disableFastIP { get; set; }
    }
    /// <summary>
    /// Параметры Ethernet соединения
    /// </summary>
    [DataContract]
    public class Tethernet_define
    {
        /// <summary>
        /// Has no constructor, so nb_name_lan and both address members start null.
        /// </summary>
        [DataMember]
        public String nb_name_lan { get; set; }
        [DataMember]
        public IpAddress2 SubnetMask { get; set; }
        [DataMember]
        public IpAddress2 GatewayIP { get; set; }
    }

    [DataContract]
    public class TExternalParameter
    {
        [DataMember]
        public Byte Id { get; set; }
        [DataMember]
        public String ObjectPath { get; set; }
        [DataMember]
        public String ValuePath { get; set; }
        [DataMember]
        public String QualityPath { get; set; }
        [DataMember]
        public String TimePath { get; set; }

        /// <summary>
        /// These four indexes are public fields rather than properties. DataMember works on fields,
        /// so they are serialized the same way as the properties above. Each is a byte, 0 to 255.
        /// </summary>
        [DataMember]
        public Byte Structure_DataSetParameterIndex;
        [DataMember]
        public Byte StVal_DataSetParameterIndex;
        [DataMember]
        public Byte q_DataSetParameterIndex;
        [DataMember]
        public Byte t_DataSetParameterIndex;
    }

    [DataContract]
    public class TGlobalEnableDisable
    {
        /// <summary>
        /// All flags are 64-bit unsigned values. The DHCP, NBNS and DEFAULT_NAME settings repeat as
        /// three sets suffixed 1, 2 and 3.
        /// </summary>
        [DataMember]
        public UInt64 select_GPS_104 { get; set; }
        [DataMember]
        public UInt64 IP_ENABLE_DHCP1 { get; set; }
        [DataMember]
        public UInt64 IP_ENABLE_NBNS1 { get; set; }
        [DataMember]
        public UInt64 IP_DEFAULT_NAME1 { get; set; }
        [DataMember]
        public UInt64 IP_ENABLE_DHCP2 { get; set; }
        [DataMember]
        public UInt64 IP_ENABLE_NBNS2 { get; set; }
        [DataMember]
        public UInt64 IP_DEFAULT_NAME2 { get; set; }
        [DataMember]
        public UInt64 IP_ENABLE_DHCP3 { get; set; }
        [DataMember]
        public UInt64 IP_ENABLE_NBNS3 { get; set; }
        [DataMember]
        public UInt64 IP_DEFAULT_NAME3 { get; set; }
        [DataMember]
        public UInt64 Enable_PRP { get; set; }
        [DataMember]
        public UInt64 Enable_Lan2 { get; set; }
        [DataMember]
        public UInt64 MYIP_ENABLE_RSTP { get; set; }
    }
    /// <summary>
    /// Параметры K, W, T1, T2 и  Т3 
    /// </summary>
    [DataContract]
    public class Iec104Global
    {
        /// <summary>
        /// KFactor and WFactor are bytes, 0 to 255. The three timeouts are 16-bit, 0 to 65535.
        /// </summary>
        [DataMember]
        public byte KFactor { get; set; }
        [DataMember]
        public byte WFactor { get; set; }
        [DataMember]
        public ushort Timeout1 { get; set; }
        [DataMember]
        public ushort Timeout2 { get; set; }
        [DataMember]
        public ushort Timeout3 { get; set; }

        /// <summary>
        /// The IEC 104 names (k, w, t1..t3) that the serializer and parser use.
        /// </summary>
        public byte k { get => KFactor; set => KFactor = value; }
        /// <summary>
        /// Like k, the aliases w and T1 to T3 carry no DataMember, so only KFactor, WFactor and
        /// Timeout1 to Timeout3 are written. Setting T1 changes Timeout1 directly.
        /// </summary>
        public byte w { get => WFactor; set => WFactor = value; }
        public ushort T1 { get => Timeout1; set => Timeout1 = value; }
        public ushort T2 { get => Timeout2; set => Timeout2 = value; }
        public ushort T3 { get => Timeout3; set => Timeout3 = value; }
    }
    /// <summary>
    /// Параметры для GOOSE подписчика
    /// </summary>
    [DataContract]
    public class TGooseSubscriber
    {
        /// <summary>
        /// IedName, LogicalDevice, Name, GooseId, DataSet and SrcAddr are public fields, not
        /// properties. DataMember still serializes them.
        /// </summary>
        [DataMember]
        public String IedName;
        [DataMember]
        public String LogicalDevice;
        [DataMember]
        public String Name;
        [DataMember]
        public String GooseId;
        /// <summary>
        /// IedName, LogicalDevice and GooseId under the names the parser uses.
        /// </summary>
        public String Ied { get => IedName; set => IedName = value; }
        public String Ld { get => LogicalDevice; set => LogicalDevice = value; }
        /// <summary>
        /// Ied, Ld and GoID have no DataMember, so only the long-named fields appear in serialized
        /// data.
        /// </summary>
        public String GoID { get => GooseId; set => GooseId = value; }
        [DataMember]
        public String DataSet;
        [DataMember]
        public MAC_adr SrcAddr;
        /// <summary>
        /// The three HeapIndex properties lack DataMember, so DataContract serialization does not
        /// write them and they come back as 0 after a round trip.
        /// </summary>
        public UInt16 GooseSubscriberSetting_HeapIndex { get; set; }
        public UInt16 ExternalDI_HeapIndex { get; set; }
        public UInt16 ExternalAI_HeapIndex { get; set; }


        [DataMember]
        public Byte ignorVLAN { get; set; }
        [DataMember]
        public Byte useSrcAddr { get; set; }
        [DataMember]
        public Byte enableTestMode { get; set; }
        [DataMember]
        public Byte checkTime { get; set; }
        [DataMember]
        public Byte checkTest { get; set; }
        [DataMember]
        public UInt32 ConfRev { get; set; }
        /// <summary>
        /// There is no constructor, so DstAddress, ExternalDI and ExternalAI start null and must be
        /// assigned before use.
        /// </summary>
        [DataMember]
        public TDstAddress DstAddress { get; set; }
        [DataMember]
        public List<TExternalParameter> ExternalDI { get; set; }
        [DataMember]
        public List<TExternalParameter> ExternalAI { get; set; }
    }

    /// <summary>
    /// Дескриптор каждой группы
    /// </summary>
    [DataContract]
    public class TGroup_descriptor
    {
        /// <summary>
        /// Holds per-group flags as bytes together with a float ScaleFactor and several lists. Only
        /// string_group_descriptor receives a value at construction.
        /// </summary>
        [DataMember]
        public Byte GroupType { get; set; }
        [DataMember]
        public Byte Sign { get; set; }
        [DataMember]
        public Byte use_float_to_transmit { get; set; }
        [DataMember]
        public Byte not_copmress_algoritm { get; set; }
        [DataMember]
        public byte use_2bit_TC { get; set; }
        [DataMember]
        public byte gruop_in_use { get; set; }
        [DataMember]
        public byte float_for_everyone_param { get; set; }
        [DataMember]
        public byte FloatFlag { get; set; }
      
        /// <summary>
        /// None of these lists is created by the constructor, so each is null on a new descriptor
        /// until it is assigned.
        /// </summary>
        [DataMember]
        public List<Tadaptive_algoritm> adaptive_algoritm { get; set; }
        [DataMember]
        public List<Tperiodic_algoritm> periodic_algoritm { get; set; }
        [DataMember]
        public List<Tchanel_TI> chanel_TI { get; set; }
        [DataMember]
        public List<byte> Indications { get; set; }
        [DataMember]
        public List<byte> mask_background { get; set; }
        [DataMember]
        public List<byte> mask100 { get; set; }
        [DataMember]
        public List<byte> mask101 { get; set; }
        [DataMember]
        public float ScaleFactor { get; set; }
        [DataMember]
        public String string_group_descriptor{get;set;}
  
        /// <summary>
        /// Sets the name from a localized resource string, so its text depends on the resource
        /// culture in effect when the object is created. A deserialized descriptor keeps whatever
        /// name the data held, because DataContractSerializer skips this constructor.
        /// </summary>
        public TGroup_descriptor()
        {
            string_group_descriptor = PeldeZa.Properties.Localization.NewGroup;
          }
    }
    [DataContract]
    public class Tadaptive_algoritm
    {
        /// <summary>
        /// Three byte selectors go with thresholds that are each stored three times: as UInt16 (0
        /// to 65535), as the _l UInt32 form, and as the _f float form. Nothing here chooses among
        /// the forms or keeps them in step.
        /// </summary>
        [DataMember]
        public Byte absolut_adaptiv_algoritm { get; set; }
        [DataMember]
        public Byte relative_adaptiv_algoritm { get; set; }
        [DataMember]
        public Byte limit_adaptiv_algoritm { get; set; }
  
        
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
        /// <summary>
        /// The lowercase mask alias below has no DataMember, so only Mask is written. Mask has no
        /// constructor default and starts null.
        /// </summary>
        [DataMember]
        public List<Byte> Mask { get; set; }
        /// <summary>Mask under the name the serializer and parser use.</summary>
        public List<byte> mask { get => Mask; set => Mask = value; }

    }
    /// <summary>
    /// Периодический метод
    /// </summary>
    [DataContract]
    public class Tperiodic_algoritm
    {
        /// <summary>
        /// time_transmit is 16-bit, so it holds 0 to 65535. Mask starts null, and its lowercase
        /// alias is not serialized.
        /// </summary>
        [DataMember]
        public UInt16 time_transmit { get; set; }
        [DataMember]
        public List<Byte> Mask { get; set; }
        /// <summary>Mask under the name the serializer and parser use.</summary>
        public List<byte> mask { get => Mask; set => Mask = value; }

    }
}

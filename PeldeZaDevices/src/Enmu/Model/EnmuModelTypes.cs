/*
 * Data-contract classes holding Enmu configuration records: device headings, channel headings,
 * protocol link tuning, NTP and UDP port settings, routing entries, polled TC descriptors and
 * serial port options. Every class is marked [DataContract] and each data field and property
 * [DataMember], so DataContractJsonSerializer, as used by EnmuDriver.GetDeviceModel for streams,
 * reads and writes them by member name. Records nest: Theading_device holds Tlink_tuning, which
 * holds Ttuning, and TXR16L788_config holds its option record.
 */
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.Model
{

  /// <summary>
  /// Heading for one device: each *_start_adr pairs with a num_* count for TC, TCoprosa, TI and TU,
  /// alongside network, protocol and internal logic settings.
  /// </summary>
  [DataContract]
  public class Theading_device
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public TDevice port { get; set; }
        [DataMember]
        public byte type_device { get; set; }
        [DataMember]
        public ushort name_device { get; set; }
        [DataMember]
        public ushort TC_start_adr { get; set; }
        [DataMember]
        public ushort TCoprosa_start_adr { get; set; }
        [DataMember]
        public ushort TI_start_adr { get; set; }
        [DataMember]
        public ushort TU_start_adr { get; set; }
        [DataMember]
        public ushort num_TC { get; set; }
        [DataMember]
        public ushort num_TCoprosa { get; set; }
        [DataMember]
        public ushort num_TI { get; set; }
        [DataMember]
        public ushort num_TU { get; set; }
        [DataMember]
        public IpAddress2 IP { get; set; }
        /// <summary>
        /// No length is fixed here; the collection starts empty and holds whatever bytes are added
        /// or deserialized.
        /// </summary>
        [DataMember]
        public ObservableCollection <byte >password { get; set; }
        [DataMember]
        public ObservableCollection<byte> select_TC { get; set; }
        [DataMember]
        public ObservableCollection<byte> select_TI { get; set; }
        [DataMember]
        public TEthernetDevice EthernetDevice { get; set; }
        [DataMember]
        public TGooseSubscriber GooseSubscriber { get; set; }
        /// <summary>
        /// This is a public field rather than a property, but [DataMember] serializes fields too,
        /// so it still round-trips through JSON.
        /// </summary>
        [DataMember]
        public Tlink_tuning link_tuning;                        
        [DataMember]
        public TASDU_103TC asduTsSettings { get; set; }
        [DataMember]
        public TASDU_103TI asduTiSettings { get; set; }
        [DataMember]
        public Tsumm_TC summ_TC { get; set; }
        [DataMember]
        public Tsumm_parameters summ_parameters { get; set; }
        [DataMember]
        public string addressAscii { get; set; }
        [DataMember]
        public TSequence_internal_TU sequence_internal_TU { get; set; }
        [DataMember]
        public Tintrnl_TC_fromTU LogicDODeviceIntrnlTsFromTU { get; set; }
        [DataMember]
        public Tintrnl_TI_fromTU LogicDODeviceIntrnlTiFromTU { get; set; }
        [DataMember]
        public Tintrnl_starterTU LogicDODeviceIntrnlStarterTU { get; set; }
        
        /// <summary>
        /// The collections are created only when the constructor runs. DataContract deserialization
        /// does not call constructors, so a deserialized instance whose JSON lacks one of these
        /// members holds null there.
        /// </summary>
        public Theading_device()
        {
         password = new ObservableCollection<byte>();
         select_TC = new ObservableCollection<byte>();
         select_TI = new ObservableCollection<byte>();            
        }
        /// <summary>
        /// Returns true when name_device is set and differs from the one-based position of this
        /// heading, with index zero-based. For index 2, a name_device of 0 or 3 gives false and 5
        /// gives true.
        /// </summary>
        public bool IsReserving(int index)
        {
                if (this.name_device != 0 && this.name_device != index + 1)
                {
                    return true;
                }
                return false;
        }
    }
  /// <summary>
  /// Heading for one channel; its start addresses are uint, while Theading_device keeps its start
  /// addresses as ushort.
  /// </summary>
  [DataContract]
  public class Thead_chanel
    {
        [DataMember]
        public IpAddress2 IP { get; set; }
        [DataMember]
        public ushort port { get; set; }
        [DataMember]
        public ushort timeout_chanel { get; set; }
        [DataMember]
        public Tlink_tuning chanel_tuning { get; set; }
        [DataMember]
        public TEnableDisable enable { get; set; }
        [DataMember]
        public uint start_adress_TI { get; set; }            /* стартовый адрес ТИ     */ 
        [DataMember]
        public uint start_adress_TC { get; set; }			   /* стартовый адрес ТС     */ 
        [DataMember]
        public uint start_adress_TC_oprosa { get; set; }		   /* стартовый адрес ТС_опр */ 
        [DataMember]
        public uint start_adress_TU { get; set; }			   /* стартовый адрес ТУ     */ 
        [DataMember]
        public uint start_adress_SP { get; set; }            /* стартовый адрес SP     */ 
    }
  /// <summary>
  /// Carries the four length fields both directly and inside tuning. They are separate members, and
  /// nothing here keeps the two copies equal.
  /// </summary>
  [DataContract]
  public class Tlink_tuning
    {
        [DataMember]
        public ushort address_device { get; set; }          /* адрес устройства */
        [DataMember]
        public ushort ASDU_address { get; set; }             /* общий адрес ASDU */
        [DataMember]
        public Ttuning tuning { get; set; }
        [DataMember]
        public ushort Len_of_chanel_adress { get; set; }  /* длина адреса в протоколе */
        [DataMember]
        public ushort Len_of_ASDU_adress { get; set; }  /* длина адреса в протоколе */
        [DataMember]
        public ushort Len_of_COT { get; set; }          /* длина причины передачи в протоколе */
        [DataMember]
        public ushort Len_of_element_adress { get; set; } /* длина адреса элемента в протоколе */
 
    }
  [DataContract]
  public class TNTP_adj {
    [DataMember]
    public TNTPEnableDisable NTPEnableDisable { get; set; }	/*  вкл / выкл работа NTP						*/
    [DataMember]
    public IpAddress2 NTP_multicast { get; set; }				/* мультикаст адрес полученный по протоколу	*/
    [DataMember]
    public MAC_adr MAC_multicast { get; set; }				/* мультикаст мак адрес			*/
    [DataMember]
    public ushort time_to_send_time_request { get; set; }	/* время между запросами синхронизации времени	*/
    [DataMember]
    public IpAddress2 NTP_server { get; set; }					/* ip адрес NTP сервера								*/
    [DataMember]
    public ushort Overwrite_NTP_port { get; set; }			/* порт, на который нужно посылать запрос NTP	*/ 
  }
  /// <summary>
  /// Each switch takes a whole ulong rather than a bit or a byte.
  /// </summary>
  [DataContract]
  public class TNTPEnableDisable {
    [DataMember]
    public ulong Send_time_request { get; set; }				/* разрешить работу                         */
    [DataMember]
    public ulong Receive_multicast_NTP_time { get; set; }	/* разрешить работу                         */
    [DataMember]
    public ulong eth1 { get; set; }							/* разрешить работу                         */
    [DataMember]
    public ulong Overwrite_default_NTP_port { get; set; }	/* разрешить работу                         */
    /// <summary>
    /// Signed, so offsets from -128 to 127 can be stored.
    /// </summary>
    [DataMember]
    public sbyte shift_from_UTC { get; set; }				/* раность времени с гринвич при пер. вр.   */
  }
 

  [DataContract]
  public class TPORT_udp {
    [DataMember]
    public MAC_adr MAC_broadcast { get; set; }
    [DataMember]
    public ushort VLAN { get; set; }
    [DataMember]
    public IpAddress2 IP_broadcast { get; set; }
    [DataMember]
    public ushort udp_remote_port_opros { get; set; }
    [DataMember]
    public ushort udp_local_port_opros { get; set; }
    [DataMember]
    public byte use_vlan { get; set; }
    [DataMember]
    public byte send_synh_on_port { get; set; }
    [DataMember]
    public Ttuning tuning { get; set; }
  }
  [DataContract]
  public class TRouting_Table {
    [DataMember]
    public IpAddress2 Dst_net { get; set; }		/* подсеть */
    [DataMember]
    public IpAddress2 net_mask { get; set; }		/* маска подсети */
    [DataMember]
    public IpAddress2 GatewayIP { get; set; }		/* адрес шлюза */
    /// <summary>
    /// Named with a trailing underscore because interface is a C# keyword.
    /// </summary>
    [DataMember]
    public byte interface_ { get; set; }		/* 0 – eth0, 1 – eth1	*/
    [DataMember]
    public byte use { get; set; }			/* выключено / включено */
  }

  /// <summary>
  /// The constructor does not create periodic_algoritm, so unlike the two mask lists it is null on
  /// a new instance until assigned.
  /// </summary>
  [DataContract]
  public class TTC_opr_descriptor {
    [DataMember]
    public System.Collections.Generic.List<Tperiodic_algoritm> periodic_algoritm { get; set; }	 /*	Таблица периодических алгоритмов				*/
    [DataMember]
    public System.Collections.Generic.List<byte> mask_adaptive { get; set; }					/*	Маски адаптивных ТС                     		*/
    [DataMember]
    public System.Collections.Generic.List<byte> mask100 { get; set; }						/*	Маски ТС с периодом опроса 100 мс           	*/

    public TTC_opr_descriptor()
    {
      mask_adaptive = new System.Collections.Generic.List<byte>();
      mask100 = new System.Collections.Generic.List<byte>();
    }
  }
 

  /// <summary>
  /// Holds the same four length fields as Tlink_tuning, which embeds one of these as tuning.
  /// </summary>
  [DataContract]
  public class Ttuning
    {
        [DataMember]
        public ushort Len_of_chanel_adress { get; set; }  /* длина адреса в протоколе */
        [DataMember]
        public ushort Len_of_ASDU_adress { get; set; }  /* длина адреса в протоколе */
        [DataMember]
        public ushort Len_of_COT { get; set; }          /* длина причины передачи в протоколе */
        [DataMember]
        public ushort Len_of_element_adress { get; set; } /* длина адреса элемента в протоколе */

    }
 
  /// <summary>
  /// Serial port settings; baudrate is a uint, while RS485_delay and RxTRG are single bytes and so
  /// range 0 to 255.
  /// </summary>
  [DataContract]
  public class TXR16L788_config {
    [DataMember]
    public uint baudrate { get; set; }                      /* скорость в последовательном порту.   */
    [DataMember]
    public byte RS485_delay { get; set; }                   /* задержка RS485.                      */
    [DataMember]
    public byte RxTRG { get; set; }                         /* уровень подъема сигнала на выходе    */
                                               /* приемника RS485.                     */
    [DataMember]
    public TXR16L788_config_option option { get; set; }  /* параметры последовательного порта.   */
  }

  /// <summary>
  /// Each option takes a whole byte, so it serializes as a number rather than a boolean.
  /// </summary>
  [DataContract]
  public class TXR16L788_config_option {
    [DataMember]
    public byte parity_enable { get; set; }                 /* включить бит паритета.               */
    [DataMember]
    public byte even_parity { get; set; }                   /* тип бита паритета, если == 0 - odd   */
                                               /* parity, если !=0 - even parity.      */
    [DataMember]
    public byte send_synh_on_port { get; set; }             /* отправлять время в соотв. с выбором  */
                                               /* порта.                               */
    [DataMember]
    public byte enable_send_on_slave { get; set; }          /* работа последовательного порта как   */
                                               /* slave-канала. 1 что бы указать, что  */
                                               /* порт будет работать как slave-канал, */
                                               /* 0 - master-канал.                    */
  }

}

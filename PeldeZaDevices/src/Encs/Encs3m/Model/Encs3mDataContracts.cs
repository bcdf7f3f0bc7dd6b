namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    using PeldeZa.Properties;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// These sizes fix the lengths of the fixed arrays in the device image. Changing one moves
    /// every offset that follows it.
    /// </summary>
    public static class Encs3mConstants
    {
        public const byte port_number = 6;

        public const byte chanel_FT12_number = 2;
        public const byte chanel_101_number = 8;
        public const byte chanel_104_number = 8;

        public const byte XR_uart_number = 8;
        public const byte chanel_FT12_XR16_number = 2;

        public const byte modb_number = 1;

        public const byte MyIP_count = 2;            // число в таблице  IP адресов
        public const byte IP_count = 16;            // число в таблице  IP адресов

        public const byte password_maxLength = 31;             // число символов в пароле

        public const ushort length_of_info	= 256;

        public const byte nb_name_lan_maxLength = 16;		// Пример: wan_encs или wsn_encs md 

        public const byte uart_rom_count = 10;

        public const short max_TI_parameters = 8192;
        public const short max_TC_parameters = 4096;
        public const short max_TU_parameters = 256;

        public const byte channelRS232_number = 4;
        public const byte channel104_number = 12;

        public const byte channel_number = 16;

        public const byte port_udp_number = 2;

        public const byte RS485_delay_max = 15;

        public const byte RxTRG_max = 64;

        /// <summary>
        /// Any version other than V1 gets the lower limit of 192 devices.
        /// </summary>
        public static int max_support_device(Encs3mVersion version)
        {
            if (version == Encs3mVersion.V1)
            {
                return 240;
            }
            return 192;
        }

    }

    public class Encs3mErrorCodeTranslator
    {

    }

    public class Encs3mV0ErrorCodeTranslator: Encs3mErrorCodeTranslator
    {

    }

    public class Encs3mV1ErrorCodeTranslator : Encs3mV0ErrorCodeTranslator
    {

    }

    /// <summary>
    /// The base initializer builds no model and returns null. Callers must use a derived
    /// initializer or handle null.
    /// </summary>
    public class Encs3mInitializer
    {
        protected Encs3mModel _model;

        public virtual Encs3mModel Init()
        {
            return null;
        }

        /// <summary>
        /// Last is an alias of V4 with the same value 4. It must be moved whenever a newer subtype
        /// is added.
        /// </summary>
        public enum Encs3mSubType
        {
            V4 = 4,
            Last = 4,
        }
    }

    /// <summary>
    /// DataMember property names are the serialized names. Renaming a property breaks loading of
    /// configurations that were already saved.
    /// </summary>
    [DataContract]
    public class Tabout_encs
    {
        [DataMember]
        public DeviceVersion version { get; set; }
        [DataMember]
        public DeviceDate Date { get; set; }

        public Tabout_encs()
        {
            this.version = new DeviceVersion();
            this.Date = new DeviceDate();
        }

        public Tabout_encs(DeviceVersion ver, DeviceDate date)
        {
            this.version = ver;
            this.Date = date;
        }

        /// <summary>
        /// The block is 8 bytes: 4 bytes of version followed by 4 bytes of date. data must hold at
        /// least 8 bytes, or the Take calls return too few bytes for the constructors.
        /// </summary>
        public Tabout_encs(byte[] data)
        {
            int index = 0;
            this.version = new DeviceVersion(data.Take(4).ToArray());	// 4 байта
            index += 4;
            this.Date = new DeviceDate(data.Skip(index).Take(4).ToArray());	// 4 байта
            index += 4;
        }

        /// <summary>
        /// The output uses the same order as the byte constructor, version then date, so a round
        /// trip gives the same 8 bytes.
        /// </summary>
        public byte[] GetBytes()
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(this.version.GetBytes());
            buffer.AddRange(this.Date.GetBytes());
            return buffer.ToArray();
        }
    }

    [DataContract]
    public class Tconvert_adress_mask
    {
        [DataMember]
        public ushort adress { get; set; }  // адрес параметра в конфигураторе а по сути, это параетер в таблице 6101, который соответствует маске

        [DataMember]
        public ushort mask { get; set; }    // открытая маска для параметра в модели 6101
        
        /// <summary>
        /// 0xFFFF in both fields marks the slot as unused. The checker skips such slots.
        /// </summary>
        public Tconvert_adress_mask()
        {
            this.adress = 0xFFFF;
            this.mask = 0xFFFF;
        }

        /// <summary>
        /// The slot is 4 bytes: address, then mask, each a UInt16 in host byte order as read by
        /// BitConverter. On x86 this is little-endian, and the device image must match it.
        /// </summary>
        public Tconvert_adress_mask(byte[] data)
        {
            int index = 0;
            this.adress = System.BitConverter.ToUInt16(data, index); index += 2;
            this.mask = System.BitConverter.ToUInt16(data, index); index += 2;
        }

        /// <summary>
        /// The byte layout matches the constructor above, so the 4 bytes round-trip unchanged.
        /// </summary>
        public byte[] GetBytes()
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(System.BitConverter.GetBytes(this.adress));
            buffer.AddRange(System.BitConverter.GetBytes(this.mask));
            return buffer.ToArray();
        }
    }

    [DataContract]
    public class Tconvert_table
    {
        /// <summary>
        /// This is the flat table shared by all devices. Each counted device's slots sit at offsets
        /// given by the running sum of its parameter counts.
        /// </summary>
        [DataMember]
        public ObservableCollection<Tconvert_adress_mask> convert_adress_mask { get; set; }
    }

    [DataContract]
    public class TDevice      // простой порт соединения с устройством
    {
        [DataMember]
        public byte port { get; set; }  // к какому УСО-порту привязаны зависимые устройства
        [DataMember]
        public byte timeout_after_receive { get; set; } // в миллисекундах (после получения байта ФТ-1.2) на перепост ответов самовывоза на 104  
        [DataMember]
        public bool disable_opros { get; set; } // запрет опроса
        [DataMember]
        public bool enable101 { get; set; }    // разрешение обмена по 101 протоколу
        [DataMember]
        public byte blockDataStructure { get; set; }    // запрет блочной передачи (для МР-801 - блочная передача запрещена, для КЗ-104, КЗ-101 - единая структура данных) 
    }

    [DataContract]
    public class TEnableDisable
    {
        [DataMember]
        public bool enable_TU { get; set; }		// разрешение телеуправления 
        [DataMember]
        public bool enable_programming { get; set; }	// разрешение программирования 
        [DataMember]
        public bool enable_synh_time { get; set; }  // разрешение синхронизации времени по сети
        [DataMember]
        public bool enable_sverhadaptive { get; set; }	// разрешение работы в сверхадаптивном
        [DataMember]
        public bool overwrite_default_port { get; set; }	// с какого порта была принята команда 
        [DataMember]
        public byte active_socket { get; set; }	        // номер активного сокета
        [DataMember]
        public bool NT { get; set; }            // 0 - H-0 master (аппаратура - master, Передатчик), 1 -  H-1 slave	
        [DataMember]
        public bool IV { get; set; }		    // 0 - IV-0 сервер, 1 - IV-1 клиент
        [DataMember]
        public byte select_protocol { get; set; }	// использовать протокол CP104 (1) или CP101 (2)
        [DataMember]
        public bool disable_socket { get; set; }	// запретить сокет 
        [DataMember]
        public byte Select_eth_port { get; set; }	// 0 - LAN, 1 - WAN, 2 - GPRS
        [DataMember]
        public bool Disable_background_TI { get; set; }	// Запретить фоновый обмен ТИ (по умолчанию фоновый обмен для протокола 101 является не запрещенным)
        [DataMember]
        public bool Disable_background_TC { get; set; }	// Запретить фоновый обмен ТС (по умолчанию фоновый обмен для протокола 101 является не запрещенным)
        [DataMember]
        public bool Enable_compress_tx_algoritm { get; set; }   // Включение алгоритма компрессии структуры данных (1 – компрессия выключена, 2 - включена)
        [DataMember]
        public bool select121 { get; set; }	        // Использовать протокол 104 повторитель доменной сети или 104 троллинг (если установлен, то 104 повторитель доменной сети)
    }

    [DataContract]
    public class TGlobalEnableDisable
    {
        [DataMember]
        public byte select_GPS_104 { get; set; }   // > 0 - работа по GPS picodrive, старое значение null 
        [DataMember]
        public bool IP_ENABLE_DHCP1 { get; set; }	// Разрешение DHCP для сетевой карты 1  
        [DataMember]
        public bool IP_ENABLE_NBNS1 { get; set; }	// Разрешение поиска IP адреса хоста по его имени для сетевой карты 1 
        [DataMember]
        public bool IP_DEFAULT_NAME1 { get; set; }	// Имя хоста устройства (не используется как имя сетевого порта) для сетевой карты 1  
        [DataMember]
        public bool IP_ENABLE_DHCP2 { get; set; }	// Разрешение DHCP для сетевой карты 2 
        [DataMember]
        public bool IP_ENABLE_NBNS2 { get; set; }	// Разрешение поиска IP адреса хоста по его имени для сетевой карты 2  
        [DataMember]
        public bool IP_DEFAULT_NAME2 { get; set; }	// Имя хоста устройства (не используется как имя сетевого порта) для сетевой карты 2 
    }

    [DataContract]
    public class Global104Settings
    {
        [DataMember]
        public byte k { get; set; }	                // Состояние непрдтвержденных I-формата 
        [DataMember]
        public byte w { get; set; }	                // Окно передачи 
        [DataMember]
        public ushort T1 { get; set; }	            // Таймаут подтверждения 
        [DataMember]
        public ushort T2 { get; set; }	            // Контроль I-110 и S-формата 
        [DataMember]
        public ushort T3 { get; set; }	            // Период посылки S-110 формата 
    }

    [DataContract]
    public class Theading_device       // массив устройств, подчиненных devConfigurator по протоколу хх101/104, 
    {
        [DataMember]
        public TDevice port { get; set; } // типовая структура порта обмена с внешними устройствами
        [DataMember]
        public ushort address_device { get; set; }	// адрес устройства внутри порта (если исп., или просто номер в порту) 
        [DataMember]
        public ushort name_device { get; set; } // номер устройства, значение поля = 0 - независимое устройство, останлные - зависимые с номером в данном поле
        [DataMember]
        public ushort TC_start_adr { get; set; }	// начальный адрес для идентификации ТС параметров  
        [DataMember]
        public ushort TI_start_adr { get; set; }	// начальный адрес для идентификации ТИ параметров  
        [DataMember]
        public ushort TU_start_adr { get; set; }	// начальный адрес для идентификации ТУ параметров  
        [DataMember]
        public ushort num_TC { get; set; }	        // число ТС параметров
        [DataMember]
        public ushort num_TI { get; set; }	        // число ТИ параметров
        [DataMember]
        public ushort num_TU { get; set; }	        // число ТУ параметров
        /// <summary>
        /// The checks shown do not validate this address.
        /// </summary>
        [DataMember]
        public IpAddress2 IP { get; set; }	            // резерв под IP адресс для доменной сети (т.е. это устройство - часть доменной системы обмена)  
    }

    [DataContract]
    public class Thead_chanel
    {
        [DataMember]
        public IpAddress2 IP { get; set; }	                    // IP адрес подконтрольного устройства
        [DataMember]
        public ushort port { get; set; }	                // в случае 101 протокола - тут номер  УСО порта обмена 
        [DataMember]
        public ushort chanel_address { get; set; }	        // Сетевой адрес устройства
        [DataMember]
        public TEnableDisable enable { get; set; }	        // Разрешетельные параметры – выбор способа процедуры независимый опрос или по инициативе УСО-прибора
        [DataMember]
        public uint start_adress_TI { get; set; }	        // адрес для опроса
        [DataMember]
        public uint start_adress_TC { get; set; }	        // адрес для опроса
    }

    [DataContract]
    public class TXR16L788_config
    {
        /// <summary>
        /// In V0 firmware this is in hundreds of bits per second. From V1 on it is in bits per
        /// second.
        /// </summary>
        [DataMember]
        public uint baudrate { get; set; }	        // скорость обмена  
        [DataMember]
        public byte RS485_delay { get; set; }	    // задержка после передачи перед переводом драйвера RS-485 в приемный режим 
        [DataMember]
        public byte RxTRG { get; set; }	            // размер буфера приемника 
        [DataMember]
        public TXR16L788_config_option option { get; set; }  // опции UART 
    }

    [DataContract]
    public class TXR16L788_config_option
    {
        [DataMember]
        public bool parity_enable { get; set; }       // разрешение контроля четности 
        [DataMember]
        public bool even_parity { get; set; }         // если "1" - then even parity, elseif "0" - odd parity
        [DataMember]
        public bool send_synh_on_port { get; set; }   // синхронизировать время на данном порту
    }

    [DataContract]
    public class TPORT_udp	// свойства UDP порта, исходящие данные на который пишутся поверх подключения UDP (которое само отправляет пакет в установленном формате - с заголовком udp_0x00_msg_handler)
    {
        [DataMember]
        public MAC_adr MAC_broadcast { get; set; }		// широковещательный МАС-адрес 
        [DataMember]
        public ushort VLAN { get; set; }		// номер VLAN, в который (через который) будет идти широковещательная передача на данный UDP-порт 
        [DataMember]
        public IpAddress2 IP_broadcast { get; set; }		// широковещательный IP-адрес 
        [DataMember]
        public ushort udp_remote_port_opros { get; set; }		// удаленный номер порта UDP для широковещательной передачи
        [DataMember]
        public ushort udp_local_port_opros { get; set; }		// локальный номер порта UDP для широковещательной передачи
        [DataMember]
        public byte use_vlan { get; set; }		// использовать VLAN?
        [DataMember]
        public byte send_synh_on_port { get; set; }
    }
}

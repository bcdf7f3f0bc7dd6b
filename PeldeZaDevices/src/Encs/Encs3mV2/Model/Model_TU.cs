using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model

{
    /// <summary>
    /// Конвертация ТУ в ТС
    /// </summary>
    [DataContract]
    public class Tconvert_adress_SP
    {
        /// <summary>
        /// локальный адрес выходного ТС
        /// </summary>
        [DataMember]
        public UInt16 lokal_adr { get; set; }

        /// <summary>
        /// селекция ТУ 0х00-одна индикация, 0хАА-две индикации
        /// </summary>
        [DataMember]
        public Byte select_type { get; set; }

        /// <summary>
        /// адрес ТУ который устанавливает этот ТС 1-256 для ТУ -1 это команда cброса 255-команда установки
        /// </summary>
        [DataMember]
        public UInt16 adress_TU { get; set; }

        /// <summary>
        /// если это не 0 то это число записывается в устройство по адресу TU[9..12]
        /// </summary>
        [DataMember]
        public UInt32 ustavka_to_device { get; set; }
    }

    /// <summary>
    /// копвертация ТУ  в ТС
    /// </summary>
    [DataContract]
    public class Tconvert_adress_TU
    {
        /// <summary>
        /// адрес входного ТС
        /// </summary>
        [DataMember]
        public UInt16 lokal_adr { get; set; }

        /// <summary>
        /// адрес выходного ТУ. если забыли выставить бит инверсии то включенное состояние ТС соответсвует выполненному ТУ. если ТС отключено то будет  выполнено ТУ НЕ.
        /// Если нужна обратная логика то надо ТУ с признаком НЕ.  1..256
        /// </summary>
        [DataMember]
        public UInt16 adress_TU { get; set; }
    }

    /// <summary>
    /// Используется для конвертации ТУ в ТС (при успешном выпонении ТУ считается что ТС появится за время lost_start_TC.  
    /// если за это время не приходит ответ о выпонении ТС или приходит ответ о Брак то ТС становится "Достоверно, но неверно" и может быть переключен нажатием от оператора.
    /// </summary>
    [DataContract]
    public class Tintrnl_TC_fromTU
    {
        /// <summary>
        ///ожидаемый адрес ТС
        /// </summary>
        [DataMember]
        public UInt16 zagolovok { get; set; }

        /// <summary>
        ///количество ТС 0..255
        /// </summary>
        [DataMember]
        public Byte num_TU_TC { get; set; }

        /// <summary>
        ///0 - время запуска не в мсек, 255 - если время запуска задано в строках lost_start_TC
        /// </summary>
        [DataMember]
        public Byte identifikator { get; set; }

        /// <summary>
        /// One entry of time per status signal, so the count is expected to match num_TU_TC when
        /// identifikator selects per-row times.
        /// </summary>
        [DataMember]
        public List<UInt16> time_of_set_ts { get; set; }
    }

    /// <summary>
    /// Определяет состояния ТС:  ВКЛ., ОТКЛ, брак.
    /// </summary>
    [DataContract]
    public class Tintrnl_starterTU
    {
        /// <summary>
        /// если адрес входного ТС соответсвут этому адрес то мы им управляем. тут можно задать число понятное человеку
        /// </summary>
        [DataMember]
        public UInt16 zagolovok { get; set; }

        /// <summary>
        ///если это входной ТС то это TC_summ
        /// </summary>
        [DataMember]
        public Byte num_summ_TC { get; set; }

        /// <summary>
        /// Mode byte with the same member name as in Tintrnl_TC_fromTU and Tintrnl_TI_fromTU, where
        /// each class gives it its own meaning.
        /// </summary>
        [DataMember]
        public Byte identifikator { get; set; }

        /// <summary>
        /// Per-signal control rules; the count is expected to follow num_summ_TC.
        /// </summary>
        [DataMember]
        public List<TstarterTU> starterTU { get; set; }
    }

    /// <summary>
    /// TI
    /// </summary>
    [DataContract]
    public class Tintrnl_TI_fromTU
    {
        /// <summary>
        ///ожидаемый адрес выходного ТИ
        /// </summary>
        [DataMember]
        public UInt16 zagolovok { get; set; }

        /// <summary>
        ///количество выходных ТИ
        /// </summary>
        [DataMember]
        public Byte num_TI_TC { get; set; }

        /// <summary>
        ///0 - использовать пороговый резистор, в противном случае не ипользовать резистор
        /// </summary>
        [DataMember]
        public Byte identifikator { get; set; }

        /// <summary>
        /// Threshold rules for the output analogue values; the count is expected to follow
        /// num_TI_TC.
        /// </summary>
        [DataMember]
        public List<TSPConfig> SPConfig { get; set; }
    }

    /// <summary>
    /// Пороговая обработка ТИ
    /// </summary>
    [DataContract]
    public class TSPConfig
    {
        /// <summary>
        /// Address written when the threshold condition fires.
        /// </summary>
        [DataMember]
        public UInt16 out_adr { get; set; }

        [DataMember]
        public Byte module { get; set; }

        [DataMember]
        public Byte float_group { get; set; }

        [DataMember]
        public Byte sign { get; set; }

        [DataMember]
        public Byte mode { get; set; }

        /// <summary>
        /// The upper bound applies together with thershold and histeresis; which are used depends
        /// on mode.
        /// </summary>
        [DataMember]
        public float thershold_hi { get; set; }

        [DataMember]
        public float thershold { get; set; }

        /// <summary>
        /// Dead band around the threshold so the output does not toggle while the value hovers near
        /// it.
        /// </summary>
        [DataMember]
        public float histeresis { get; set; }
    }

    /// <summary>
    /// Управляет работой модуля
    /// </summary>
    [DataContract]
    public class TstarterTU
    {
        #region ВКЛ
        /// <summary>
        /// адрес входного ТС включено (0 - игнорировать) (1-256) инверсия условиям смотри ниже
        /// </summary>
        [DataMember]
        public UInt16 out_adr_TCdevice { get; set; }

        /// <summary>
        /// true инверсия на выходном адресе выходного контакта
        /// </summary>
        [DataMember]
        public UInt16 invert_TCdevice { get; set; }

        /// <summary>
        /// адрес "должно быть" 0-игнорировать, но наплевать на  инверсию
        /// </summary>
        [DataMember]
        public UInt16 out_adr_TCmust_be { get; set; }

        /// <summary>
        /// инверсия на выходном адресе выходного контакта
        /// </summary>
        [DataMember]
        public UInt16 invert_TCmust_be { get; set; }

        /// <summary>
        /// адрес ТУ для включения 0 - игнорировать и отправлять на все TU , дл. 0-65535 для 1-64 делим на 16 остаток показывает какой бит из слова выставлять.смотреть документ ТУ_ТС_явление.
        /// </summary>
        [DataMember]
        public UInt16 adr_TU_on { get; set; }

        /// <summary>
        /// игнорировать ли TU (TU имеют имулсный вид)true - игнорировать
        /// </summary>
        [DataMember]
        public UInt16 ignore_TUon { get; set; }

        /// <summary>
        /// в случае отсутствия ответа от устройства использовать команды cброс из таблицы резервного отключения 0x80-брак 0x20-отказ при выполнении 0 - нет 
        /// 16-мнг+
        /// </summary>
        [DataMember]
        public UInt16 use_reserv_table_TUon { get; set; }

        /// <summary>
        /// выполнять ли TU из таблицы для отключения  передачи отключения! в случае если включен TC_must_be  in_adr_TCdevice тогда мы линию отключаем выполнением TU из таблицы TU для отключения по адресу 12-19, 
        /// если он то все выполняем 
        /// </summary>
        [DataMember]
        public UInt16 use_table_TUon_TABLEoff { get; set; }

        /// <summary>
        /// инверсия условиям true инвертируем условие
        /// </summary>
        [DataMember]
        public UInt16 invert_TUon { get; set; }

        /// <summary>
        /// использовать установку на входе @@ дополнительные условия согласно документу и передать на адрес @@
        /// </summary>
        [DataMember]
        public UInt16 use_ustavka_when_TUon { get; set; }
        #endregion

        #region >ОТКЛ
        /// <summary>
        /// адрес ТУ для отключения 0 - игнорировать и отправлять на все TU , дл. 0-65535 для 1-64 делим на 16 остаток показывает какой бит из слова выставлять.смотреть документ ТУ_ТС_явление.
        /// </summary>
        [DataMember]
        public UInt16 adr_TU_off { get; set; }

        /// <summary>
        /// игнорировать ли TU (TU имеют имулсный вид)true - игнорировать
        /// </summary>
        [DataMember]
        public UInt16 ignore_TUoff { get; set; }

        /// <summary>
        /// в случае отсутствия ответа от устройства использовать команды cброс из таблицы резервного отключения 0x80-брак 0x20-отказ при выполнении 0 - нет 
        /// 32-мнг-
        /// </summary>
        [DataMember]
        public UInt16 use_reserv_table_TUoff { get; set; }

        /// <summary>
        /// выполнять ли TU из таблицы для включения  передачи включения! в случае если отключен TC_must_be  in_adr_TCdevice тогда мы линию включаем выполнением TU из таблицы TU для включения по адресу 4-11, 
        /// если он то все выполняем 
        /// </summary>
        [DataMember]
        public UInt16 use_table_TUoff_TABLEon { get; set; }

        /// <summary>
        /// инверсия условиям true инвертируем условие
        /// </summary>
        [DataMember]
        public UInt16 invert_TUoff { get; set; }

        /// <summary>
        /// использовать установку на входе @@ дополнительные условия согласно документу и передать на адрес @@
        /// </summary>
        [DataMember]
        public UInt16 use_ustavka_when_TUoff { get; set; }
        #endregion
    }

    /// <summary>
    /// Режим работы STP
    /// </summary>
    [DataContract]
    public class TRSTPConfig
    {
        /// <summary>
        ///the bridge priority
        /// </summary>
        [DataMember]
        public byte bridgePriority { get; set; }

        /// <summary>
        ///the ieee STP hello time
        /// </summary>
        [DataMember]
        public byte helloTime { get; set; }

        /// <summary>
        ///the ieee STP to wait when changing states
        /// </summary>
        [DataMember]
        public byte forwardingDelay { get; set; }

        /// <summary>
        ///the ieee STP max age
        /// </summary>
        [DataMember]
        public byte maxAge { get; set; }

        /// <summary>
        ///the ieee STP send hold count
        /// </summary>
        [DataMember]
        public byte txHoldCount { get; set; }

        /// <summary>
        ///the configuration for each port
        /// </summary>
        [DataMember]
        public List<TRSTPPortConfig> portConfig { get; set; }

        /// <summary>
        /// The list is created only here; a serializer that skips constructors can leave it null
        /// when the member is missing from the data.
        /// </summary>
        public TRSTPConfig()
        {
            portConfig = new List<TRSTPPortConfig>();
        }
    }


    /// <summary>
    /// Port settings for RSTP
    /// </summary>
    [DataContract]
    public class TRSTPPortConfig
    {
        /// <summary>
        ///the path cost to use when calculating the STP topology
        /// </summary>
        [DataMember]
        public uint pathCost { get; set; }

        /// <summary>
        ///1-enable auto calculated path costs for STP
        /// </summary>
        [DataMember]
        public uint autoCost { get; set; }

        /// <summary>
        ///Priority level for STP. lower is better.
        /// </summary>
        [DataMember]
        public uint priority { get; set; }

        /// <summary>
        ///the type of the P2P link. 0-assume not a P2P, 1-assume is a P2P, 2-automatically detect link type
        /// </summary>
        [DataMember]
        public uint P2P { get; set; }

        /// <summary>
        ///the administrator setting of edge port. (if supported)
        /// </summary>
        [DataMember]
        public uint adminEdge { get; set; }

        /// <summary>
        ///Determine edge port setting by examining BPDU. (if supported)
        /// </summary>
        [DataMember]
        public uint autoEdge { get; set; }
    }

    /// <summary>
    /// режим работы по IEEE1588
    /// </summary>
    public class TPTP_adj
    {
        /// <summary>
        /// TPTP_adj has no DataContract attribute, so on .NET Framework these DataMember marks are
        /// ignored and all public read-write properties are serialized instead.
        /// </summary>
        [DataMember]
        public byte Domein { get; set; }

        [DataMember]
        public byte Enable_Unicast_DelReq { get; set; }

        [DataMember]
        public byte Enable_VLAN { get; set; }

        [DataMember]
        public byte VLAN_CoS { get; set; }

        /// <summary>
        /// 16-bit field, though a VLAN ID uses only 12 bits, values 0 to 4095.
        /// </summary>
        [DataMember]
        public UInt16 VID { get; set; }

        [DataMember]
        public byte Annonce_interv { get; set; }

        /// <summary>
        /// Signed because it is a power-of-two exponent: 0 gives one second, -3 gives 1/8 second.
        /// </summary>
        [DataMember]
        public sbyte logDelayReqInterval { get; set; }
    }

    /// <summary>
    /// настройка работы NAT
    /// </summary>
    [DataContract]
    public class TNAT_Table
    {
        /// <summary>
        /// адрес клиента
        /// </summary>
        [DataMember]
        public IpAddress2 client_IP { get; set; }

        /// <summary>
        /// порт клиента
        /// </summary>
        [DataMember]
        public UInt16 LocalPort_for_client { get; set; }

        /// <summary>
        /// адрес сервера на который хочет подключиться клиент
        /// </summary>
        [DataMember]
        public IpAddress2 server_IP { get; set; }

        /// <summary>
        /// порт на который хочет подключиться клиент
        /// </summary>
        [DataMember]
        public UInt16 RemotePort_to_server { get; set; }

        /// <summary>
        /// время жизни записи
        /// </summary>
        [DataMember]
        public UInt16 Live_Time { get; set; }

        /// <summary>
        /// eth интерфейс клиента 
        /// </summary>
        [DataMember]
        public UInt16 client_eth { get; set; }

        /// <summary>
        /// eth интерфейс сервера
        /// </summary>
        [DataMember]
        public UInt16 server_eth { get; set; }

        /// <summary>
        /// разрешить создание записи (по UDP не создавать по TCP создавать) 0-не создавать, иначе создавать
        /// </summary>
        [DataMember]
        public UInt16 enable_record { get; set; }
    }

    /// <summary>
    /// Используется для получения информации по опросу по SNMP
    /// </summary>
    [DataContract]
    public class TPORT_udp_snmp
    {
        /// <summary>
        /// Used only when use_vlan is 1.
        /// </summary>
        [DataMember]
        public UInt16 VLAN { get; set; }

        /// <summary>
        /// порт устройства для опроса (по умолчанию 161)
        /// </summary>
        [DataMember]
        public UInt16 udp_remote_port_opros { get; set; }

        /// <summary>
        /// порт для подключения (по умолчанию 161)
        /// </summary>
        [DataMember]
        public UInt16 udp_local_port_opros { get; set; }

        /// <summary>
        /// 1-использовать VLAN (он задается в массиве AdrsVLAN первый адрес массиваотвечает за интерфейс управления),
        /// </summary>
        [DataMember]
        public Byte use_vlan { get; set; }
    }

    /// <summary>
    /// if it does not do ping autoadjust the table, it does download the reachable route frim routing table(base on TC response switching)
    /// если не пингуется то подгоняем таблицу, используем роутинг таблицу (основано на переключении ТС)
    /// </summary>
    [DataContract]
    public class TEthernetDevice
    {
        /// <summary>
        /// Peer address; tcp_port below is the port on that peer.
        /// </summary>
        [DataMember]
        public IpAddress2 IP { get; set; }

        /// <summary>
        ///  port on the target
        /// </summary>
        [DataMember]
        public UInt16 tcp_port { get; set; }
    }
}

namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Структура настроек GSM коммуникатора =316() ENCM ROM page185
    /// </summary>
    [DataContract]
    public class TROM_gprs_settings {
        /// <summary>
        /// время повтора упаковок с данными по проколу TCP
        /// </summary>
        [DataMember]
        public ushort TCP_Retransmission_time;

        /// <summary>
        /// Gets or sets максимальное время бездействия TCP
        /// </summary>
        [DataMember]
        public uint TCP_without_receive_Timeout { get; set; }

        /// <summary>
        /// Gets or sets структура переменных настроек CSD и GPRS режима
        /// </summary>
        [DataMember]
        public Tcsd_gprs csd_gprs { get; set; }

        /// <summary>
        /// Gets or sets номер команды для инициализации ppp со следующей sim карты при переключении (nokia без сети, не находит дополнительный sim)
        /// </summary>
        [DataMember]
        public byte num_Init_to_next_sim { get;  set; }

        /// <summary>
        /// Gets or sets Резервный байт
        /// </summary>
        [DataMember]
        public byte Reserv1 { get; set; }

        /// <summary>
        /// Gets or sets Local ip address / Если указать как 0.0.0.0 , то адрес будет получен автоматически
        /// </summary>
        [DataMember]
        public string string_of_location { get; set; }

        /// <summary>
        /// Gets or sets login под которым будем логиниться
        /// </summary>
        [DataMember]
        public string user_name_string { get; set; }

        /// <summary>
        /// Gets or sets пароль под которым будем логиниться
        /// </summary>
        [DataMember]
        public string password_string { get; set; }

        /// <summary>
        /// Gets or sets APN  if used
        /// </summary>
        [DataMember]
        public string APN { get; set; }

        /// <summary>
        /// Gets or sets seconds to connect to next SIM if ppp connection with WISMO200 is not correct
        /// </summary>
        [DataMember]
        public ushort num_seconds_in_PPP_to_next_sim { get;  set; }

        /// <summary>
        /// Gets or sets Резервный байт
        /// </summary>
        [DataMember]
        public ushort Reserv2 { get;  set; }

        /// <summary>
        /// Gets or sets count repeat answer from WISMO when NAKror OK  for drive GSM/GPRS
        /// repeat_answer
        ///     repeat answer 
        /// </summary>
        [DataMember]
        public byte repeat_answer { get;  set; }

        /// <summary>
        /// Gets or sets командый байт 
        /// reset_command
        ///    6 бит gsm_9600->600 init all settings
        ///    5 бит gsm_9600->600 init all settings
        ///    4 бит  RFD_WaveCom_close_and_init_only
        ///    3
        ///    2 бит gsm_57600->inNbit wiresISDN - не сбрасывает настройки модема, но close.
        ///    1 бит  Close ppp
        ///    0 бит gsm_9600->600 init all settings
        /// </summary>
        [DataMember]
        public byte reset_command { get;  set; }

        /// <summary>
        /// Gets or sets baud rate for GSM dial UP модема при использовании драйвера CSD
        /// </summary>
        [DataMember]
        public uint BaudRateGSM { get;  set; }

        /// <summary>
        /// Gets or sets тайм-аут на приём символов в кадре TCP при приёме данных из сети (миллисекунды)
        /// если за время не начался даже кадр, то разрыв соединения по причине обрыва
        /// </summary>
        [DataMember]
        public uint TIMEOUT_TCP_MODBUS { get;  set; }

        /// <summary>
        /// Gets or sets Количество ответов
        /// </summary>
        [DataMember]
        public ushort numb_of_answer { get; set; }

        /// <summary>
        /// Gets or sets Количество комманд
        /// </summary>
        [DataMember]
        public ushort numb_of_command { get; set; }

        /// <summary>
        /// Gets or sets Количество сообщений
        /// </summary>
        [DataMember]
        public ushort numb_of_message { get; set; }

        /// <summary>
        /// Gets or sets Относительно UTC со знаком
        /// </summary>
        [DataMember]
        public short shift_from_UTC { get;  set; }

        /// <summary>
        /// Gets or sets PING
        /// </summary>
        [DataMember]
        public TPing Ping { get; set; }

        /// <summary>
        /// Gets or sets таймаут на ожидание RING
        /// </summary>
        [DataMember]
        public byte RING_timeout { get;  set; }

        /// <summary>
        /// Gets or sets ответ на посылку NO_CARRIER количество
        /// </summary>
        [DataMember]
        public byte NO_CARRIER_answer { get;  set; }

        /// <summary>
        /// State bytes and the list of command numbers for the modem start sequence.
        /// </summary>
        [DataMember]
        public Tprogramming_Wismo programming_Wismo { get; set; }

        /// <summary>
        /// Answer patterns that Commands refer to by index, through num_answer in
        /// select_next_state.
        /// </summary>
        [DataMember]
        public ObservableCollection<TAnswer> Answers { get; set; }

        /// <summary>
        /// Commands are sent to the modem in list order. Each one moves to its next state through
        /// select_next_state.
        /// </summary>
        [DataMember]
        public ObservableCollection<TCommand> Commands { get; set; }

        /// <summary>
        /// Messages pair a pattern with a new status and a timeout. numb_of_message is kept as a
        /// separate field, so it has to be kept in step with this list.
        /// </summary>
        [DataMember]
        public ObservableCollection<TMessage> Messages { get; set; }
    }

}

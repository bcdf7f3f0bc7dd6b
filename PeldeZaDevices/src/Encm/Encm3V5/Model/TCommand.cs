namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// настройки команд для gprs модема
    /// </summary>
    [DataContract]
    public class TCommand {
        /// <summary>
        /// Максимальное количество отклонений
        /// </summary>
        public const byte max_number_of_responses = 10;

        /// <summary>
        /// проверяешь на вхождение, если вошёл в c_max_number_of_answer строчку, то выполняешь
        /// и переходишь на следующую команду */ 
        /// Строка, которую необходимо отправить на гсм модем
        /// </summary>
        [DataMember]
        public string command_send { get; set; }

        /// <summary>
        /// Gets or sets how many times to send before ESC +++ (62+62+62)
        /// количество отправок до выхода по ESC +++
        /// </summary>
        [DataMember]
        public byte count_to_reset { get; set; }

        /// <summary>
        /// Gets or sets Command timeout to next answer in mSec for each command by ENCM3V5
        /// время ожидания для ответов в mSec для каждой конкретной строки опроса GSM
        /// если за упомянутое время не поставлена метка о достижении результата, то сбрасываемся (это состояние)
        /// </summary>
        [DataMember]
        public ushort command_timeout { get; set; }        

        /// <summary>
        /// Gets or sets Варианты результата по различным значениям
        /// </summary>
        [DataMember]
        public ObservableCollection<Tselect_state_sokets> select_next_state { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TCommand"/> class.
        /// Конструктор без параметров
        /// </summary>
        public TCommand() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TCommand"/> class.
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="send">Строка, которую необходимо отправить на гсм модем</param>
        /// <param name="_count_to_reset">how many times to send before  ESC +++ (62+62+62)</param>
        /// <param name="timeout"> Command timeout to next answer in mSec by ENCM3V5</param>
        public TCommand(string send, byte _count_to_reset, ushort timeout) {
            // Only this constructor creates select_next_state. The parameterless one leaves it
            // null until deserialization or the caller sets it.
            this.command_send = send;
            this.count_to_reset = _count_to_reset;
            this.command_timeout = timeout;
            this.select_next_state = new ObservableCollection<Tselect_state_sokets>();
        }
    }
}

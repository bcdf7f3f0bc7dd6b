namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System.Runtime.Serialization;

    /// <summary>
    /// Настройки состояния результата опроса - переход к следующему значению в теле команды
    /// </summary>
    [DataContract]
    public class Tselect_state_sokets {
        /// <summary>
        /// Gets or sets содержит номер набранного элемента
        /// </summary>
        [DataMember]
        public byte num_answer { get; set; }

        /// <summary>
        /// Gets or sets время только выполнения этой команды
        /// </summary>
        [DataMember]
        public ushort time_to_next_command { get; set; }

        /// <summary>
        /// Gets or sets статус gsm-модема (байт переменной памяти модема) но при этом time_to_next_command &lt;= 0 запускается единожды
        /// </summary>
        [DataMember]
        public byte new_status { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tselect_state_sokets"/> class.
        /// Конструктор без параметров
        /// </summary>
        public Tselect_state_sokets() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tselect_state_sokets"/> class.
        /// Конструктор с параметрами
        /// </summary>
        /// <param name="num">Содержит номер набранного элемента</param>
        /// <param name="time">Время только выполнения этой команды</param>
        /// <param name="status">Статус gsm-модема (байт переменной памяти модема)но при этом time_to_next_command &lt;= 0 запускается единожды</param>
        public Tselect_state_sokets(byte num, ushort time, byte status) {
            // num_answer selects the matching answer entry. new_status is the state to enter after
            // time_to_next_command.
            this.num_answer = num;
            this.time_to_next_command = time;
            this.new_status = status;
        }
    }
}

namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Modem start state bytes and the ordered list of commands to run. max_state_of_soket gives
    /// the state limit as 32.
    /// </summary>
    [DataContract]
    public class Tprogramming_Wismo {
        /// <summary>
        /// Максимальное количество состояний
        /// </summary>
        public const byte max_state_of_soket = 32;

        /// <summary>
        /// Gets or sets invert bite () - доп переменная для pppd
        /// состояния для настроек запуска модема мобильного PPP
        /// </summary>
        [DataMember]
        public byte PPP_state { get; set; }

        /// <summary>
        /// Gets or sets invert bite () - состояния для настроек запуска модема мобильного - RING
        /// </summary>
        [DataMember]
        public byte RING_state { get; set; }

        /// <summary>
        /// Gets or sets full 256 - close socket
        /// </summary>
        [DataMember]
        public byte close_soket { get; set; }

        /// <summary>
        /// Gets or sets invert bite () - состояния для настроек запуска модема мобильного
        /// </summary>
        [DataMember]
        public byte wait_Ring_state { get; set; }

        /// <summary>
        /// Gets or sets время ожидания до перехода на следующий сокет мин
        /// </summary>
        [DataMember]
        public ushort timeout_min { get; set; }

        /// <summary>
        /// Gets or sets the command_doing.
        /// </summary>
        [DataMember]
        public ObservableCollection<byte> command_doing { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Tprogramming_Wismo"/> class.
        /// Ититиализирует значения по умолчанию
        /// </summary>
        public Tprogramming_Wismo() {
            // The list is created empty so it can be added to straight away. A deserialized
            // instance may skip this constructor, so the list can still be null there.
            this.command_doing = new ObservableCollection<byte>();
        }
    }

}

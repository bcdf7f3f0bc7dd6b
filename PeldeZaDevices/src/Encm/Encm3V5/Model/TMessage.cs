namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System.Runtime.Serialization;

    /// <summary>
    /// состояние длы gsm
    /// </summary>
    [DataContract]
    public class TMessage {
        /// <summary>
        /// Запрос, который нужно отправить на модем
        /// </summary>
        [DataMember]
        public TAnswer Mess { get; set; }

        /// <summary>
        /// За номером образца следует номер статуса связи (bite - переменная в памяти ENCM3V5) для перехода к следующей операции
        /// </summary>
        [DataMember]
        public byte new_status { get; set; }

        /// <summary>
        /// Время на ответ в mSec
        /// /*таймаут в ответе на запрос*/
        /// </summary>
        [DataMember]
        public ushort message_timeout { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TMessage"/> class.
        /// конструктор без параметров
        /// </summary>
        public TMessage() {
            // Mess is never null after default construction. The parameterized constructor keeps
            // whatever it is passed, including null.
            this.Mess = new TAnswer();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TMessage"/> class.
        /// констркутор с параметрами
        /// </summary>
        /// <param name="mess">Запрос, который нужно отправить на модем</param>
        /// <param name="status">За номером образца следует номер статуса связи (bite - переменная в памяти ENCM3V5) для перехода к следующей операции.</param>
        /// <param name="timeout">Время на ответ в mSec Таймаут в ответе на запрос</param>
        public TMessage(TAnswer mess, byte status, ushort timeout) {
            // new_status and message_timeout have no defaults here. The parameterless constructor
            // leaves them at 0.
            this.Mess = mess;
            this.new_status = status;
            this.message_timeout = timeout;
        }
    }
}

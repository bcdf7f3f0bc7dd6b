namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System.Runtime.Serialization;

    /// <summary>
    /// Команда PING параметры
    /// </summary>
    [DataContract]
    public class TPing {
        /// <summary>
        /// Gets or sets включение постоянного PING
        /// </summary>
        [DataMember]
        public byte enable_PING { get;  set; }

        /// <summary>
        /// Gets or sets период отправки PING
        /// </summary>
        [DataMember]
        public byte ping_time { get;  set; }

        /// <summary>
        /// Gets or sets количество отправок PING подряд
        /// </summary>
        [DataMember]
        public byte ping_wait_time { get;  set; }

        /// <summary>
        /// Gets or sets количество ответов без PING подряд
        /// </summary>
        [DataMember]
        public byte unanswer_ping { get;  set; }

        /// <summary>
        /// Gets or sets включение последовательного сброса
        /// </summary>
        [DataMember]
        public byte progressive_reset { get;  set; }

        /// <summary>
        /// Gets or sets время полного сброса в часах
        /// </summary>
        [DataMember]
        public byte reset_time { get;  set; }

        /// <summary>
        /// Gets or sets команда PING отпавить на адрес
        /// </summary>
        [DataMember]
        public IpAddress2 PING_adr { get; set; }
    }
}

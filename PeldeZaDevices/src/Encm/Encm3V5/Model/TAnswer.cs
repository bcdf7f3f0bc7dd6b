namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System.Runtime.Serialization;

    /// <summary>
    /// для поиска вхождения (не более 64х байт сохранение и чтение) 
    /// </summary>
    [DataContract]
    public class TAnswer {
        /// <summary>
        /// Gets or sets возможные ответы на одну строчку настроек
        /// </summary>
        [DataMember]
        public string answer_rec { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TAnswer"/> class.
        /// Конструктор по умолчанию
        /// </summary>
        public TAnswer() {
            // Starts empty rather than null, so the answer string is never null by default.
            this.answer_rec = "";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TAnswer"/> class.
        /// Конструктор c ответом
        /// </summary>
        /// <param name="rec">Ответ</param>
        public TAnswer(string rec) {
            // Stored as given. A null rec stays null.
            this.answer_rec = rec;
        }
    }
}

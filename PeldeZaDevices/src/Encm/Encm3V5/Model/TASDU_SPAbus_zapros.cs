namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System.Runtime.Serialization;

    /// <summary>
    /// Единичный запрос к устройству типа TASDU_SPAbus
    /// </summary>
    [DataContract]
    public class TASDU_SPAbus_zapros {
        /// <summary>
        /// Gets or sets номер параметра в ответе TC или TI от устройства. Для запроса ТС-2 параметра всегда ноль. Он не отображается, если ТС-2 равен 255
        /// </summary>
        [DataMember]
        public ushort Num_param_in_answer { get; set; }

        /// <summary>
        /// Gets or sets единичный запрос к устройству SPA bus.
        /// </summary>
        [DataMember]
        public string str { get; set; }
    }

}

namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System.Runtime.Serialization;

    /// <summary>
    /// Настройки проверки
    /// </summary>
    [DataContract]
    public class TIec61850Settings_ControlCheck {
        /// <summary>
        /// Gets or sets Проверяет синхронность
        /// </summary>
        [DataMember]
        public bool synchrocheck { get; set; }

        /// <summary>
        /// Gets or sets должна проверяться блокировка 
        /// </summary>
        [DataMember]
        public bool interlock_check { get; set; }
    }
}

namespace PeldeZa.Devices.Encm.Encm3V5.Model {
    using System.Runtime.Serialization;

    /// <summary>
    /// Параметры csd_gprs
    /// </summary>
    [DataContract]
    public class Tcsd_gprs {
        /// <summary>
        /// Gets or sets use speed connection 57600
        /// </summary>
        [DataMember]
        public bool default_USB_gsmU1 { get;  set; }

        /// <summary>
        /// Gets or sets загружать ли дополнительные настройки (параметры TCP битовой маской указанной)  при GPRS или CSD 
        /// use default (uint16_t mask_reg_tcp_gprs = 0xe840 = rx_without_0xFF_new_session_del_cycle_link_test_slow)
        /// </summary>
        [DataMember]
        public bool use_default_GPRS_setting { get; set; }

        /// <summary>
        /// Gets or sets the gPRS_ Preferred_mode.
        /// </summary>
        [DataMember]
        public byte GPRS_Preferred_mode { get; set; }

        /// <summary>
        /// Gets or sets active only UMTS 57600 -> sim 900 2400
        /// </summary>
        [DataMember]
        public bool enable_directGSM_485 { get; set; }

        /// <summary>
        /// Gets or sets the enable_log_ppp_packets.
        /// </summary>
        [DataMember]
        public bool enable_log_ppp_packets { get; set; }

        /// <summary>
        /// Gets or sets the enable_log_IPppp_packets.
        /// </summary>
        [DataMember]
        public bool enable_log_IPppp_packets { get; set; }

        /// <summary>
        /// Gets or sets код  GPRS_authentication_type.
        /// </summary>
        [DataMember]
        public byte GPRS_authentication_type { get; set; }

        /// <summary>
        /// Gets or sets the num_Init_to_next_sim.
        /// </summary>
        [DataMember]
        public byte num_Init_to_next_sim { get;  set; }

        /// <summary>
        /// Gets or sets использовать ли предварительный заранее номер 
        /// /*при переключении pppd в плохом состоянии ставится из сети ставим значения по умолчанию в pppd*/
        /// </summary>
        [DataMember]
        public bool default_GPRS_setting { get;  set; }
    }
}

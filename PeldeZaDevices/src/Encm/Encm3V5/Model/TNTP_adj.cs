using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Holds the NTP time synchronization settings. The port below takes effect only when
    /// Overwrite_default_NTP_port is set in NTPEnableDisable.
    /// </summary>
    [DataContract]
    public class TNTP_adj
    {
        [DataMember]
        public TNTPEnableDisable NTPEnableDisable { get; set; }
        [DataMember]
        public IpAddress2 NTP_multicast { get; set; }
        [DataMember]
        public MAC_adr MAC_multicast { get; set; }
        /// <summary>
        /// Given in milliseconds and stored as ushort, so the largest value is 65535 ms.
        /// </summary>
        [DataMember]
        public ushort time_to_send_time_request { get; set; } //Время посылки запроса на синхронизацию в мсек
        [DataMember]
        public IpAddress2 NTP_server { get; set; } // отвечает за сервер чью точность синхронизации мы будем использовать
        [DataMember]
        public ushort Overwrite_NTP_port { get; set; }
    }
}

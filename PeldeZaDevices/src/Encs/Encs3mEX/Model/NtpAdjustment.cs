using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Written to files under the contract name TNTP_adj. Changing that name breaks loading of
    /// saved files.
    /// </summary>
    [DataContract(Name = "TNTP_adj")]
    public class NtpAdjustment
    {
        /// <summary>
        /// Null until assigned, as are the address members.
        /// </summary>
        [DataMember]
        public TNTPEnableDisable NTPEnableDisable { get; set; }
        /// <summary>ip адрес ntp multicast сервера</summary>
        [DataMember]
        public IpAddress2 NTP_multicast { get; set; }

        /// <summary>mac адрес ntp multicast сервера</summary>
        [DataMember]
        public MAC_adr MAC_multicast { get; set; }

        /// <summary>время в сек между запросми NTP</summary>
        [DataMember]
        public ushort time_to_send_time_request { get; set; }

        /// <summary>ip адрес ntpсервера</summary>
        [DataMember]
        public IpAddress2 NTP_server { get; set; }

        /// <summary>Замена Default ntpнекоторых устройсв</summary>
        [DataMember]
        public ushort Overwrite_NTP_port { get; set; } = 0;
    }
}

using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// NTP switches and the local time offset.
    /// </summary>
    [DataContract]
    public class TNTPEnableDisable
    {
        /// <summary>from min. if >0 - send packet NTP request</summary>
        [DataMember]
        public ulong Send_time_request { get; set; } = 0;  //PROFFESIONAL

        /// <summary>b7	Allow to receive time from multicast NTP server (periodic broadcast to notifying servers)</summary>
        [DataMember]
        public ulong Receive_multicast_NTP_time { get; set; } = 0;  //PROFFESIONAL

        /// <summary>b6(eth1) allow perform NTP adjust for eth num.</summary>
        [DataMember(Name = "eth1")]
        public ulong Ethernet1Enabled { get; set; } = 0;  //PROFFESIONAL

        /// <summary>b0 Use standard NTP port 123 or Use port from NTP_port</summary>
        [DataMember]
        public ulong Overwrite_default_NTP_port { get; set; } = 0;

        /// <summary>Сдвиг в местное время от UTC -12.. 13 - удаляет UTM время по iNTP, записывает в устр местн смещ от UTC</summary>
        [DataMember]
        public sbyte shift_from_UTC { get; set; } = 0;
    }
}

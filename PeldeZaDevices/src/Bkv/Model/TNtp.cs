using System.Runtime.Serialization;

namespace PeldeZa.Devices.Bkv.Model
{
    /// <summary>
    /// The NTP server settings of one LAN: a 28-byte item per MyIP slot in the image.
    /// </summary>
    [DataContractAttribute]
    public class TNtp
    {
        [DataMemberAttribute]
        public TNtpEnableDisable NtpEnableDisable { get; set; }
        [DataMemberAttribute]
        public IpAddress2 NTP_multicast { get; set; }
        [DataMemberAttribute]
        public MAC_adr MAC_multicast { get; set; }
        /// <summary>
        /// Period of the multicast time messages, in units of 16 s.
        /// </summary>
        [DataMemberAttribute]
        public ushort time_to_send_multicast { get; set; }
        [DataMemberAttribute]
        public IpAddress2 NTP_anycast { get; set; }
        [DataMemberAttribute]
        public MAC_adr MAC_anycast { get; set; }
        [DataMemberAttribute]
        public ushort Overwrite_NTP_port { get; set; }
        /// <summary>
        /// Fixed coordinates (V04, first item only).
        /// </summary>
        [DataMemberAttribute]
        public float fix_latitude { get; set; }
        [DataMemberAttribute]
        public float fix_longitude { get; set; }
        [DataMemberAttribute]
        public ushort fix_delta { get; set; }
    }

    /// <summary>
    /// The flag word of an NTP item: bit 0 server, bit 1 multicast, bit 2 anycast requests (to
    /// V03), bit 3 own port, bit 4 fixed coordinates (V04).
    /// </summary>
    [DataContractAttribute]
    public class TNtpEnableDisable
    {
        [DataMemberAttribute]
        public bool Enable_NTP_server { get; set; }
        [DataMemberAttribute]
        public bool Send_multicast_NTP_time { get; set; }
        [DataMemberAttribute]
        public bool Recept_anycast_zapros { get; set; }
        [DataMemberAttribute]
        public bool Overwrite_default_NTP_port { get; set; }
        [DataMemberAttribute]
        public byte Fix_koordinates_actual { get; set; }
    }
}

/*
 * Holds the NTP switches and the UTC offset as data contract members; the four switches are 64-bit
 * unsigned values.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TNTPEnableDisable
    {
        [DataMember]
        public ulong Send_time_request { get; set; }
        [DataMember]
        public ulong Receive_multicast_NTP_time { get; set; }
        [DataMember]
        public ulong eth1 { get; set; }
        [DataMember]
        public ulong Overwrite_default_NTP_port { get; set; } //Переопределить порт NTP по умолчанию
        /// <summary>
        /// Signed byte, so the offset ranges from -128 to 127.
        /// </summary>
        [DataMember]
        public sbyte shift_from_UTC { get; set; }
    }
}

/*
 * Serializable pair of an IpAddress2 and a 16-bit TCP port number (0–65535).
 */
using System.Runtime.Serialization;


namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TEthernetDevice
    { 
        [DataMember]
        public IpAddress2 IP { get; set; }
        [DataMember]
        public ushort tcp_port { get; set; }
    }

}

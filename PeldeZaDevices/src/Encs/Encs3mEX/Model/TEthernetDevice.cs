/*
 * Pairs an IpAddress2 with a ushort TCP port (0–65535) as one serializable endpoint.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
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

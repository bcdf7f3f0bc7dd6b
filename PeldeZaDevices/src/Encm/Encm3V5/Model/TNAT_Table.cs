/*
 * One serializable translation record. It pairs a client address and local port with a server
 * address and remote port, and adds a live time, an interface number for each side and a 16-bit
 * enable field.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TNAT_Table
    {
        [DataMember]
        public IpAddress2 client_IP { get; set; }
        [DataMember]
        public ushort LocalPort_for_client { get; set; }
        [DataMember]
        public IpAddress2 server_IP { get; set; }
        [DataMember]
        public ushort RemotePort_to_server { get; set; }
        [DataMember]
        public ushort Live_Time { get; set; }
        [DataMember]
        public ushort client_eth { get; set; }
        [DataMember]
        public ushort server_eth { get; set; }
        [DataMember]
        public ushort enable_record { get; set; }
    }
}

/*
 * Holds the UDP polling port pair, the VLAN settings and the address-length tuning for one port as
 * data contract members.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TPORT_udp
    {
        [DataMember]
        public ushort VLAN { get; set; }
        [DataMember]
        public ushort udp_remote_port_opros { get; set; }
        [DataMember]
        public ushort udp_local_port_opros { get; set; }
        [DataMember]
        public byte use_vlan { get; set; }
        [DataMember]
        public Ttuning tuning { get; set; }
    }
}

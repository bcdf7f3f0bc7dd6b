/*
 * One routing table entry: destination network, mask, gateway, an outgoing interface byte and a
 * use byte.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TRouting_Table
    {
        [DataMember]
        public IpAddress2 Dst_net { get; set; }
        [DataMember]
        public IpAddress2 net_mask { get; set; }
        [DataMember]
        public IpAddress2 GatewayIP { get; set; }
        [DataMember]
        public byte interface_ { get; set; }
        /// <summary>
        /// The @ prefix is only escape syntax; the member is named use.
        /// </summary>
        [DataMember]
        public byte @use { get; set; }
    }
}

/*
 * Holds one LAN port's PTP settings. The serializers read and write these properties in their own
 * fixed order, not the order declared here, so rearranging properties leaves the byte layout
 * unchanged.
 */
using System.Runtime.Serialization;
namespace PeldeZa.Devices.Bkv.Model
{
    public class TPTP_adj
    {
        [DataMember]
        public byte Domein { get; set; }
        [DataMember]
        public byte Enable_Unicast_DelReq { get; set; }
        [DataMember]
        public sbyte log2_Annonce_interv { get; set; }
        [DataMember]
        public sbyte logDelayReqInterval { get; set; }
        [DataMember]
        public byte Enable_VLAN { get; set; }
        [DataMember]
        public byte VLAN_CoS { get; set; }
        [DataMember]
        public ushort VID { get; set; }
        [DataMember]
        public sbyte log2_Sync_interv { get; set; }
        [DataMember]
        public byte Priority1 { get; set; }
        [DataMember]
        public byte Priority2 { get; set; }
    }
}

/*
 * Serializable destination record. MAC is a public field, and the data contract serializes it just
 * like the three ushort properties.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TDstAddress
{
    [DataMember]
    public ushort Addr { get; set; }
    [DataMember]
    public ushort VLAN { get; set; }
    [DataMember]
    public ushort APPID { get; set; }
    [DataMember]
    public MAC_adr MAC;
}

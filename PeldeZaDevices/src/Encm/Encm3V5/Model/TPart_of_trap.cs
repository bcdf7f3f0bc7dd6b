/*
 * Serializable item of TSNMP_trap.Part_of_trap, holding a byte obj_count and a ushort second.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TPart_of_trap
{
    [DataMember]
    public byte obj_count { get; set; }
    [DataMember]
    public ushort second { get; set; }
}

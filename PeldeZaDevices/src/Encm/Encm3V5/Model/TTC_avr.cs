/*
 * Serializable entry of two byte values and four ushort values named xor, and, or and use. "and"
 * and "or" are only contextual keywords in C# patterns, so they are legal property names.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TTC_avr
{
    [DataMember]
    public byte lokal_adr_device { get; set; }
    [DataMember]
    public byte lokal_TC_of_device { get; set; }
    [DataMember]
    public ushort xor { get; set; }
    [DataMember]
    public ushort and { get; set; }
    [DataMember]
    public ushort or { get; set; }
    [DataMember]
    public ushort use { get; set; }
}

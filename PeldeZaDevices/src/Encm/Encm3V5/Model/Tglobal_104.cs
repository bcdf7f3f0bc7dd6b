/*
 * Serializable group of two byte values and three ushort values, all zero on a new instance and
 * not range-checked here.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class Tglobal_104
{
    [DataMember]
    public byte k { get; set; }
    [DataMember]
    public byte w { get; set; }
    [DataMember]
    public ushort T1 { get; set; }
    [DataMember]
    public ushort T2 { get; set; }
    [DataMember]
    public ushort T3 { get; set; }
}

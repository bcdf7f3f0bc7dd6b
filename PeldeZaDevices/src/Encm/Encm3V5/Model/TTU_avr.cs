/*
 * Serializable entry of a ushort TU_out_adr, three byte values and a ushort timeout; it is the
 * type of TAVR's TU_ members.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TTU_avr
{
    [DataMember]
    public ushort TU_out_adr { get; set; }
    [DataMember]
    public byte command { get; set; }
    [DataMember]
    public byte DSC { get; set; }
    [DataMember]
    public byte QU { get; set; }
    [DataMember]
    public ushort timeout { get; set; }
}

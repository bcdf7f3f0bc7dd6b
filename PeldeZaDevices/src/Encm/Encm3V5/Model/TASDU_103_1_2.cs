/*
 * Item type of TASDU_103TC's list: one ASDU byte with a ushort Adr_element.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TASDU_103_1_2
{
    [DataMember]
    public byte ASDU { get; set; }
    [DataMember]
    public ushort Adr_element { get; set; }
}

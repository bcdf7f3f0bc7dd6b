/*
 * Item type of TASDU_103TI's list, which adds num_TI and a mask list to the ASDU and Adr_element
 * pair.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TASDU_103_3_9
{
    [DataMember]
    public byte ASDU { get; set; }
    [DataMember]
    public byte num_TI { get; set; }
    [DataMember]
    public ushort Adr_element { get; set; }
    /// <summary>
    /// mask has no initializer and no constructor sets it, so it stays null until assigned.
    /// </summary>
    [DataMember]
    public List<byte> mask { get; set; }
}

/*
 * Data contract that pairs zagolovok, identifikator and a count byte with a list of TASDU_103_1_2
 * entries; nothing here keeps num_ASDU12 equal to the list's Count.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TASDU_103TC
{
    [DataMember]
    public ushort zagolovok { get; set; }
    [DataMember]
    public byte num_ASDU12 { get; set; }
    [DataMember]
    public byte identifikator { get; set; }
    [DataMember]
    public List<TASDU_103_1_2> ASDU103_1_2 { get; set; }
}

/*
 * Data contract that pairs zagolovok, identifikator and a count byte with a list of TASDU_103_3_9
 * entries; nothing here keeps num_ASDU39 equal to the list's Count.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TASDU_103TI
{
    [DataMember]
    public ushort zagolovok { get; set; }
    [DataMember]
    public byte num_ASDU39 { get; set; }
    [DataMember]
    public byte identifikator { get; set; }
    [DataMember]
    public List<TASDU_103_3_9> ASDU103_3_9 { get; set; }
}

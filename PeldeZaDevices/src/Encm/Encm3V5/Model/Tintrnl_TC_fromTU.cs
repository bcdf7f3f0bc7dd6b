/*
 * Serializable block with a ushort list time_of_set_ts, which is null until assigned; num_TU_TC is
 * stored separately from that list's Count.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class Tintrnl_TC_fromTU
{
    [DataMember]
    public ushort zagolovok { get; set; }
    [DataMember]
    public byte num_TU_TC { get; set; }
    [DataMember]
    public byte identifikator { get; set; }
    [DataMember]
    public List<ushort> time_of_set_ts { get; set; }
}

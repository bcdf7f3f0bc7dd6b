/*
 * Serializable sequence of ushort addresses. The constructor starts with an empty list, and
 * num_internal_TU is stored apart from Adr_element.Count.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TSequence_internal_TU
{
    [DataMember]
    public byte num_internal_TU { get; set; }
    [DataMember]
    public List<ushort> Adr_element { get; set; }

    public TSequence_internal_TU()
    {
        Adr_element = new List<ushort>();
    }
}

/*
 * Serializable identifier made of a list of ushort parts. The constructor starts the list empty,
 * and id_len is stored separately, with nothing keeping it equal to mib_id.Count.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TMIB_ID
{
    [DataMember]
    public List<ushort> mib_id { get; set; }
    [DataMember]
    public int id_len { get; set; }

    public TMIB_ID()
    {
        mib_id = new List<ushort>();
    }

}

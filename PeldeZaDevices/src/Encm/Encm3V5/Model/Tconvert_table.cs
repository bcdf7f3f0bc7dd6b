/*
 * Serializable list of Tconvert_adress_mask entries that starts empty; each entry added with its
 * default constructor carries adress 65535 and sixteen 1s.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class Tconvert_table
{
    [DataMember]
    public List<Tconvert_adress_mask> convert_adress_mask { get; set; }
    public Tconvert_table()
    {
        convert_adress_mask = new List<Tconvert_adress_mask>();
    }
}

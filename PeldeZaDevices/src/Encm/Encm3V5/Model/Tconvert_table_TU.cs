/*
 * Serializable list of Tconvert_adress_TU entries, created empty by the constructor; it is the
 * type of reserv_convert_adress_TU.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class Tconvert_table_TU
{
    [DataMember]
    public List<Tconvert_adress_TU> convert_adress_TU { get; set; }
    public Tconvert_table_TU()
    {
        convert_adress_TU  = new List<Tconvert_adress_TU>();
    }
}

/*
 * Serializable list of Tconvert_adress_TU_V2 entries, created empty, and used for both
 * reserv_convert_adress_TU_ON and reserv_convert_adress_TU_OFF.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class Tconvert_table_TU_V2
{
    [DataMember]
    public List<Tconvert_adress_TU_V2> convert_adress_TU { get; set; }

    public Tconvert_table_TU_V2()
    {
        convert_adress_TU = new List<Tconvert_adress_TU_V2>();
    }
}
/// <summary>
/// Entry of that list: three byte values and a ushort adress_TU, all zero until set.
/// </summary>
[DataContract]
public class Tconvert_adress_TU_V2
{
    [DataMember]
    public byte lokal_adr { get; set; }
    [DataMember]
    public byte time { get; set; }
    [DataMember]
    public byte inv { get; set; }
    [DataMember]
    public ushort adress_TU { get; set; }
}

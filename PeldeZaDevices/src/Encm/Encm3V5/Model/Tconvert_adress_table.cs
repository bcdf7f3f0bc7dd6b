/*
 * Groups three ushort address lists and four conversion tables, all named with the reserv_ prefix,
 * into one serializable object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class Tconvert_adress_table
{    
    [DataMember]
    public List<ushort> reserv_adress_TI { get; set; }
    [DataMember]
    public List<ushort> reserv_adress_TC { get; set; }
    [DataMember]
    public List<ushort> reserv_adress_TC_opr { get; set; }
    [DataMember]
    public Tconvert_table_TU reserv_convert_adress_TU { get; set; }
    [DataMember]
    public Tconvert_table_TU_V2 reserv_convert_adress_TU_ON { get; set; }
    [DataMember]
    public Tconvert_table_TU_V2 reserv_convert_adress_TU_OFF { get; set; }
    [DataMember]
    public Tconvert_table_SP reserv_convert_adress_SP { get; set; }

    /// <summary>
    /// Creates every member, and each of the four table constructors creates its own empty
    /// collection. A new instance therefore has no null collection two levels down, and items can
    /// be added at once. TU_ON and TU_OFF get separate Tconvert_table_TU_V2 objects, so edits to
    /// one do not show in the other.
    /// </summary>
    public Tconvert_adress_table()
    {
        reserv_adress_TI = new List<ushort>();
        reserv_adress_TC = new List<ushort>();
        reserv_adress_TC_opr = new List<ushort>();
        reserv_convert_adress_TU = new Tconvert_table_TU();
        reserv_convert_adress_TU_ON = new Tconvert_table_TU_V2();
        reserv_convert_adress_TU_OFF = new Tconvert_table_TU_V2();
        reserv_convert_adress_SP = new Tconvert_table_SP();
    }
}

/*
 * Data contract that groups the reserve address lists with four conversion tables, one each for
 * TU, TU ON, TU OFF and SP.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class Tconvert_adress_table
    {
        [DataMember()]
        public List<ushort> reserv_adress_TI { get; set; }

        [DataMember()]
        public List<ushort> reserv_adress_TC { get; set; }

        [DataMember()]
        public List<ushort> reserv_adress_TC_opr { get; set; }

        /// <summary>
        /// reserv_convert_adress_TU holds Tconvert_adress_TU items, while the ON and OFF tables
        /// hold Tconvert_adress_TU_V2 items.
        /// </summary>
        [DataMember()]
        public Tconvert_table_TU reserv_convert_adress_TU { get; set; }

        [DataMember()]
        public Tconvert_table_TU_V2 reserv_convert_adress_TU_ON { get; set; }

        [DataMember()]
        public Tconvert_table_TU_V2 reserv_convert_adress_TU_OFF { get; set; }

        [DataMember()]
        public Tconvert_table_SP reserv_convert_adress_SP { get; set; }

        /// <summary>
        /// Creates every member, so a new table has no null members; the ON and OFF tables are two
        /// distinct instances, not one shared object.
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
}

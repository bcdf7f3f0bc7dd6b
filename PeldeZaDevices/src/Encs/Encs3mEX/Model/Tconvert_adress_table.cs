/*
 * Groups the reserve address lists for TI, TC and TC_opr with the TU-on, TU-off and SP conversion
 * tables, all serialized under their property names.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Tconvert_adress_table
    {
        [DataMember]
        public List<UInt16> reserv_adress_TI { get; set; }

        [DataMember]
        public List<UInt16> reserv_adress_TC { get; set; }

        [DataMember]
        public List<UInt16> reserv_adress_TC_opr { get; set; }

        [DataMember]
        public Tconvert_table_TU_V2 reserv_convert_adress_TU_ON { get; set; }

        [DataMember]
        public Tconvert_table_TU_V2 reserv_convert_adress_TU_OFF { get; set; }

        [DataMember]
        public Tconvert_table_SP reserv_convert_adress_SP { get; set; }

        /// <summary>
        /// Creates the three address lists and both TU tables empty, but does not set
        /// reserv_convert_adress_SP. That member therefore reads as null right after construction.
        /// </summary>
        public Tconvert_adress_table()
        {
            reserv_adress_TI = new List<UInt16>();
            reserv_adress_TC = new List<UInt16>();
            reserv_adress_TC_opr = new List<UInt16>();
            reserv_convert_adress_TU_ON = new Tconvert_table_TU_V2();
            reserv_convert_adress_TU_OFF = new Tconvert_table_TU_V2();
        }
    }
}

/*
 * Wraps TU_V2 rows in an ObservableCollection with change notifications. Tconvert_adress_table
 * creates one such table for TU on and one for TU off.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Tconvert_table_TU_V2
    {
        [DataMember]
        public ObservableCollection<Tconvert_adress_TU_V2> convert_adress_TU { get; set; }

        public Tconvert_table_TU_V2()
        {
            convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
        }
    }
}

/*
 * Wraps TU conversion rows in an ObservableCollection, which raises change notifications when rows
 * are added or removed. The constructor starts it empty.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Tconvert_table_TU
    {
        [DataMember]
        public ObservableCollection<Tconvert_adress_TU> convert_adress_TU { get; set; }

        public Tconvert_table_TU()
        {
            convert_adress_TU = new ObservableCollection<Tconvert_adress_TU>();
        }
    }
}

/*
 * Wraps SP conversion rows in an ObservableCollection, which raises change notifications when rows
 * are added or removed. The constructor starts it empty.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Tconvert_table_SP
    {
        [DataMember]
        public ObservableCollection<Tconvert_adress_SP> convert_adress_SP { get; set; }

        public Tconvert_table_SP()
        {
            convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
        }
    }
}

/*
 * Wraps a list of Tconvert_adress_mask rows. The constructor creates the list empty, so a new
 * table has zero rows until rows are added.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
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
}

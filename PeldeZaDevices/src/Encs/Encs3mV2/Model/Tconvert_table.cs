/*
 * Data contract wrapping a list of Tconvert_adress_mask entries.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract()]
    public class Tconvert_table
    {
        [DataMember()]
        public List<Tconvert_adress_mask> convert_adress_mask { get; set; }

        /// <summary>
        /// The list starts empty rather than null, so callers can add entries at once.
        /// </summary>
        public Tconvert_table()
        {
            convert_adress_mask = new List<Tconvert_adress_mask>();
        }
    }
}

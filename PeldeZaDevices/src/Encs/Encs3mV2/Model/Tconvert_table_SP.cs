/*
 * Data contract wrapping an ObservableCollection of Tconvert_adress_SP entries.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.ObjectModel;
    using System.Runtime.Serialization;

    [DataContract]
    public class Tconvert_table_SP
    {
        [DataMember()]
        public ObservableCollection<Tconvert_adress_SP> convert_adress_SP { get; set; }

        /// <summary>
        /// Starts empty rather than null; the ObservableCollection raises change notifications on
        /// each add or remove.
        /// </summary>
        public Tconvert_table_SP()
        {
            convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
        }
    }
}

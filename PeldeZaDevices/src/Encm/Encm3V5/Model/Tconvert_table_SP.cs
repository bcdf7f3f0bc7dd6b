/*
 * Serializable table of Tconvert_adress_SP items kept in an ObservableCollection. That collection
 * raises CollectionChanged on add, remove and replace, unlike the List used by the other tables.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class Tconvert_table_SP
{
    [DataMember]
    public ObservableCollection<Tconvert_adress_SP> convert_adress_SP { get; set; }

    public Tconvert_table_SP()
    {
        convert_adress_SP =
            new ObservableCollection<Tconvert_adress_SP>();

    }
}

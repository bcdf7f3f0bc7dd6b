/*
 * Pairs a name with a GroupsTypeAlgoritmsEnum value, one entry of the algorithm list
 * GroupsSettings offers.
 */
namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2GroupsAlgoritm
    {
        public string Name { get; set; }
        public GroupsTypeAlgoritmsEnum Algoritm { get; set; }

        public EnkmV2GroupsAlgoritm(string name, GroupsTypeAlgoritmsEnum algoritm)
        {
            Name = name;
            Algoritm = algoritm;
        }
    }
}

/*
 * Six polling algorithms, Adaptive 0 to Disable 5, by implicit numbering.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum GroupsTypeAlgoritmsEnum
    {
        Adaptive,
        Periodic,
        Background,
        Command100,
        Command101,
        Disable
    }
}

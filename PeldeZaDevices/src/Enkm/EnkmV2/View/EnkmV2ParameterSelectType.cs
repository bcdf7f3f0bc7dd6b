/*
 * Chooses whether an ENKM v2 selection targets a parameter or a group.
 */
namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    public enum EnkmV2ParameterSelectType
    {
        Parameter = 0,
        Group = 1,
    }
}

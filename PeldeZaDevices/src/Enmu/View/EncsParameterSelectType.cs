/*
 * Chooses whether an ENMU selection targets a parameter or a group.
 */
namespace PeldeZa.Devices.Enmu.View
{
    public enum EncsParameterSelectType
    {
        Parameter = 0,
        Group = 1,
    }
}

/*
 * Two choices, Parameter (0) and Group (1), by implicit numbering.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    public enum EncsParameterSelectType { Parameter, Group }
}

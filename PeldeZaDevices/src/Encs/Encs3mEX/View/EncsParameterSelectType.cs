/*
 * Selection types Parameter 0 and Group 1 by implicit numbering.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    public enum EncsParameterSelectType { Parameter, Group }
}

/*
 * Selection states All 0, Enable 1 and Old 2 by implicit numbering.
 */
namespace PeldeZa.Devices.Encs.Encs3m.View
{
    public enum EncsParameterSelectState { All, Enable, Old}
}

/*
 * Adjustment states coded 1 to 4; value 0 names no state.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_ENS_AdjSt_Enum { Completed = 1, Cancelled = 2, New_adjustments = 3, Under_way = 4 }
}

/*
 * States coded 1 to 11, from Ready to Aborted; the default value 0 names no member.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
     public enum DA_ENS_AutoRecSt_Enum { Ready = 1, In_progress = 2, Successful = 3, Waiting_for_trip = 4, Trip_issued_by_protection = 5, Fault_disappeared = 6, Wait_to_complete = 7, Circuit_breaker_closed = 8, Cycle_unsuccessful = 9, Unsuccessful = 10, Aborted = 11 }
}

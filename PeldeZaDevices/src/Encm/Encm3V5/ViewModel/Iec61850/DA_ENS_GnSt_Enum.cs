/*
 * Codes Stopped 1 to Disabled 5; value 0 names no member.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
     public enum DA_ENS_GnSt_Enum { Stopped = 1, Stopping = 2, Started = 3, Starting = 4, Disabled = 5 }
}

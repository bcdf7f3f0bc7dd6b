/*
 * Switch types coded 1 to 4; value 0 names no type.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
  
     public enum DA_ENS_SwTyp_Enum { Load_Break_Switch = 1, Disconnector = 2, Earthing_Switch = 3, High_Speed_Earthing_Switch = 4 }
}

/*
 * Ok 1, Warning 2, Alarm 3, matching DA_ENS_EEHealth_Enum and DA_ENS_PhyHealth_Enum.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
      public enum DA_ENS_Health_Enum { Ok = 1, Warning = 2, Alarm = 3 }
}

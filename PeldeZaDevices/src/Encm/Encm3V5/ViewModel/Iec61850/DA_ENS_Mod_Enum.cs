/*
 * Codes on 1 to off 5, matching DA_ENS_Beh_Enum member for member.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
      public enum DA_ENS_Mod_Enum { on = 1, blocked = 2, test = 3, test_blocked = 4, off = 5 }
}

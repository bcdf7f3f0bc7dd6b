/*
 * Codes ON 1 to OFF 5, the same numbers as ModeEnum.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_Mod_stVal_Value_Enum { ON = 1, BLOCKED = 2, TEST = 3, TESTorBLOCKED = 4, OFF = 5 }
}

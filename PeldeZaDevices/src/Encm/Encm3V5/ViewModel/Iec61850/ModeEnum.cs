/*
 * Codes ON 1 to OFF 5, the same as DA_Mod_stVal_Value_Enum.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum ModeEnum { ON = 1, BLOCKED = 2, TEST = 3, TESTorBLOCKED = 4, OFF = 5 }

}

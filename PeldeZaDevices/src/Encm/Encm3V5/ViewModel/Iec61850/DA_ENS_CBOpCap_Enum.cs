/*
 * Codes 1 to 7; None is 1, so 0 names no member.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_ENS_CBOpCap_Enum { None = 1, Open = 2, Close_Open = 3, Open_Close_Open = 4, Close_Open_Close_Open = 5, Open_Close_Open_Close_Open = 6, more = 7 }

}

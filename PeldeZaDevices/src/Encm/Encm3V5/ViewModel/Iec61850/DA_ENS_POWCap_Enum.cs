/*
 * Codes None 1 to Close_and_Open 4; value 0 names no member.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_ENS_POWCap_Enum { None = 1, Close = 2, Open = 3, Close_and_Open = 4 }
}

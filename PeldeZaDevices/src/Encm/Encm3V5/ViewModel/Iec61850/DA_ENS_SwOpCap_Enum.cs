/*
 * Here Open is 2 and Close 3, the reverse of DA_ENS_POWCap_Enum.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
   public enum DA_ENS_SwOpCap_Enum{ None = 1, Open = 2, Close = 3, Open_and_Close = 4 }
}

/*
 * Phase references A 0, B 1 and C 2.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
     public enum DA_phsRef_Value_Enum { A = 0, B = 1, C = 2, }

}

/*
 * unknown 0, forward 1, backward 2: the dirGeneral codes without both.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
     public enum DA_dirPhs_Value_Enum { unknown = 0, forward = 1, backward = 2 }
}

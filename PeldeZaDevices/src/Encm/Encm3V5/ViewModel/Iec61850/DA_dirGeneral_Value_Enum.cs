/*
 * unknown 0, forward 1, backward 2, both 3; the default value is unknown.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
      public enum DA_dirGeneral_Value_Enum { unknown = 0, forward = 1, backward = 2, both = 3, }
}

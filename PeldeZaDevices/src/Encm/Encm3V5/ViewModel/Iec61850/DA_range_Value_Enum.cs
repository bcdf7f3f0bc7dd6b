/*
 * normal 0 is the default value; high 1, low 2, high_high 3, low_low 4.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
      public enum DA_range_Value_Enum { normal = 0, high = 1, low = 2, high_high = 3, low_low = 4, }

}

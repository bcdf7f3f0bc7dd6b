/*
 * Severities unknown 0, then critical 1 down to warning 4; the default value is unknown.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
     public enum DA_sev_Value_Enum { unknown = 0, critical = 1, major = 2, minor = 3, warning = 4 }
}

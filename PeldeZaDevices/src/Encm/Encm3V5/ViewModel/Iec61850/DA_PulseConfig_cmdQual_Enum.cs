/*
 * pulse 0 and persistent 1, so the default value is pulse.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
     public enum DA_PulseConfig_cmdQual_Enum { pulse = 0, persistent = 1 }
}

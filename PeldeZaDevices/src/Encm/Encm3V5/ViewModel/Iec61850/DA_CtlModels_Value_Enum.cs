/*
 * Control models coded 0 to 4, from status_only up to sbo_with_enhanced_security.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_CtlModels_Value_Enum { status_only = 0, direct_with_normal_security = 1, sbo_with_normal_security = 2, direct_with_enhanced_security = 3, sbo_with_enhanced_security = 4, }
}

/*
 * fundamental 0, rms 1, absolute 2; the default value is fundamental.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_hvRef_Value_Enum { fundamental = 0, rms = 1, absolute = 2, }
}

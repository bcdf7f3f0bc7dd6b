/*
 * Boolean data attribute values, with False 0 and True 1.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_BOOLEAN_Value_Enum { False = 0, True = 1, }


}

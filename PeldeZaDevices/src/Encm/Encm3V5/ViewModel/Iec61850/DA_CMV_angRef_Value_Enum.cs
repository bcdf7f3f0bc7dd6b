/*
 * angRef choices for CMV: V 0, A 1 and other 2.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_CMV_angRef_Value_Enum { V = 0, A = 1, other = 2, }


}

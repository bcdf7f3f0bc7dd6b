/*
 * angRef choices for DEL coded 0 to 10, the same as DA_WYE_angRef_Value_Enum.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_DEL_angRef_Value_Enum { Va = 0, Vb = 1, Vc = 2, Aa = 3, Ab = 4, Ac = 5, Vab = 6, Vbc = 7, Vca = 8, Vother = 9, Aother = 10, }
}

/*
 * operate_once 0 and operate_many 1; the default value is operate_once.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    public enum DA_SboClasses_Enum { operate_once = 0, operate_many = 1 }
}

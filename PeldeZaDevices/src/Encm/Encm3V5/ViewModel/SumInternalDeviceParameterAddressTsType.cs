/*
 * Logical 0 and Delay 1 by implicit numbering.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum SumInternalDeviceParameterAddressTsType
    {
        Logical,
        Delay
    }
}

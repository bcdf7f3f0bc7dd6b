/*
 * Logic element types OR 0 to DoubleDi 5 by implicit numbering.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum SumInternalDeviceParameterAddressLogicalType
    {
        OR,
        AND,
        XOR,
        CMP,
        RsTrigger,
        DoubleDi,
    }
}

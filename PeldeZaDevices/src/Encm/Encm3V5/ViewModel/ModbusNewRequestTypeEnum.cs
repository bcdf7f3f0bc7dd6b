/*
 * Request kinds Ts 0 and Ti 1 by implicit numbering.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum ModbusNewRequestTypeEnum
    {
        Ts,
        Ti
    }
}

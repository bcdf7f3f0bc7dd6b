/*
 * Register orders 2-1 as 0 and 1-2 as 1, so the default value is 2-1.
 */
using System.ComponentModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum ModbusDeviceRegisterOrderTiEnum
    {
        [Description("2-1")]
        order21 = 0,
        [Description("1-2")]
        order12 = 1,
    }
}

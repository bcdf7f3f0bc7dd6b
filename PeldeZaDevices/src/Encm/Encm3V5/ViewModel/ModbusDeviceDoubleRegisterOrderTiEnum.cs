/*
 * Register orders for double-register values; each Description text spells out its order.
 */
using System.ComponentModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum ModbusDeviceDoubleRegisterOrderTiEnum
    {
        /// <summary>
        /// Codes do not follow the texts: 4-3-2-1 is 0 and 1-2-3-4 is 3.
        /// </summary>
        [Description("4-3-2-1")]
        order4321 = 0,
        [Description("2-1-4-3")]
        order2143 = 1,
        [Description("3-4-1-2")]
        order3412 = 2,
        [Description("1-2-3-4")]
        order1234 = 3,
    }
}

/*
 * UART port choices coded 1 to 5, each with its Description text.
 */
using System.ComponentModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum ChannelInterfaceUartPortEnum
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 names no port.
        /// </summary>
        [Description("RS-232-1")]
        RS232_1 = 1,
        [Description("RS-485-1")]
        RS485_1 = 2,
        [Description("RS-485-2")]
        RS485_2 = 3,
        [Description("USB")]
        USB = 4,
        [Description("RING")]
        RING = 5,
    }
}

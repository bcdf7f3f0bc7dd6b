/*
 * Ethernet port choices coded 0 to 3, each with its Description text.
 */
using System.ComponentModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum ChannelInterfaceEthernetPortSequenceEnum
    {
        [Description("LAN")]
        LAN = 0,
        /// <summary>
        /// Each UDP variant is one above its base choice: LAN_UDP is 1 and GPRS_UDP is 3.
        /// </summary>
        [Description("LAN (UDP)")]
        LAN_UDP = 1,
        [Description("4G/3G/GSM")]
        GPRS = 2,
        [Description("4G/3G/GSM (UDP)")]
        GPRS_UDP = 3,
    }
}

/*
 * Ethernet ports LAN-1 0, LAN-2 1 and GPRS 2, by Description text.
 */
using System.ComponentModel;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public enum EthernetPortEnum
    {
        [Description("LAN-1")]
        Lan1 = 0,
        [Description("LAN-2")]
        Lan2 = 1,
        [Description("GPRS")]
        GPRS = 2,
    }
}

/*
 * Lan1 is 0 with text LAN, and Lan2 is 1 with text 4G/3G/GSM.
 */
using System.ComponentModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum LanPortEnum
    {
        [Description("LAN")]
        Lan1 = 0,
        [Description("4G/3G/GSM")]
        Lan2 = 1,
    }
}

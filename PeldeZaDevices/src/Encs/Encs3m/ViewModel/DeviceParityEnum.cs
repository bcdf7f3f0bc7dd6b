/*
 * Parity None 0, Even 1 and Odd 2 with fixed Description texts, the same codes as the Encm3V5
 * DeviceParityEnum.
 */
using System.ComponentModel;
using System.Resources;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public enum DeviceParityEnum
    {
        [Description("None")]
        None = 0,
        [Description("Even")]
        Even = 1,
        [Description("Odd")]
        Odd = 2
    }
}

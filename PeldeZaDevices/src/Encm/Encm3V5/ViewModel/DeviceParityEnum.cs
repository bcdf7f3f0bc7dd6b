using System.ComponentModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// None is 0, so an unset parity defaults to no parity.
    /// </summary>
    public enum DeviceParityEnum
    {
        [Description("None")]
        None = 0,
        [Description("Even")]
        Even = 1,
        [Description("Odd")]
        Odd = 2,
        // No parity under the name VModelToModel compares with
        NotSetting = None
    }
}

namespace PeldeZa.Devices.Bkv
{
    /// <summary>
    /// Firmware version of the unit's settings layout. The value is the firmware number
    /// (DeviceVersion.ver_proshivka), which BkvDriver casts straight to this enum.
    /// </summary>
    public enum BkvVersion
    {
        V00 = 0,
        V01 = 1,
        V02 = 2,
        V03 = 3,
        V04 = 4
    }
}

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// How an IEC 101 device is polled (Iec101Device.Mode, shown from ModeList "old", "new"):
    /// by start addresses and counts, or by request pools.
    /// </summary>
    public enum Iec101ModeEnum : byte
    {
        Old = 0,
        New = 1
    }
}

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Markers written into a device's password bytes by the settings image.
    /// </summary>
    public static class TEncsBinaryOutputStream
    {
        /// <summary>
        /// First two password bytes of an IEC 101 device polled with request pools (the "new"
        /// IEC 101 master); VModelToModelDevice_Iec101New writes them.
        /// </summary>
        public static readonly byte[] key_iec101_new = { 116, 178 };
    }
}

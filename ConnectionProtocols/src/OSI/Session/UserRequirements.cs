/*
 * Session functional units as one-bit masks, combined by bitwise OR.
 */
namespace Connection.Protocols.OSI.Session {
    public enum UserRequirements {
        /// <summary>
        /// Each value is a separate bit, so duplex plus expeditedData gives 0x0002 | 0x0004 =
        /// 0x0006.
        /// </summary>
        halfDuplex = 0x0001,
        duplex = 0x0002,
        expeditedData = 0x0004,
        minorSynchronize = 0x0008,
        majorSynchronize = 0x0010,
        resynchronize = 0x0020,
        activityManagement = 0x0040,
        negotiatedRelease = 0x0080,
        capabilityDataExchange = 0x0100,
        exceptions = 0x0200,
        typedData = 0x0400,
        symmetricSynchronize = 0x0800,
        dataSeparation = 0x1000
    }
}

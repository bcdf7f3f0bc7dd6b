/*
 * Reasons a presentation provider can give when it refuses a connection, numbered zero to seven.
 */
namespace Connection.Protocols.OSI.Presentation {
    /// <summary>
    /// Values run without gaps, so a received number above 7 has no member.
    /// </summary>
    public enum ProviderReasonType {
        reasonNotSpecified = 0,
        temporaryCongestion = 1,
        localLimitExceeded = 2,
        calledPresentationAddressUnknown = 3,
        protocolVersionNotSupported = 4,
        defaultContextNotSupported = 5,
        userDataNotReadable = 6,
        noPSAPavailable = 7
    }
}

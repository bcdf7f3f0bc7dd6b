/*
 * Each value is the context tag of the AARQ field of that name. It runs from protocolVersion at 0
 * to applicationContextNameList at 13.
 */
namespace Connection.Protocols.OSI.ACSE {
    /// <summary>
    /// Номера параметров в последовательности AARQ
    /// </summary>
    public enum aarqSequense {
        protocolVersion = 0,
        applicationContextName = 1,
        calledApTitle = 2,
        calledAeQualifier = 3,
        calledAPInvocationIdentifier = 4,
        calledAEInvocationIdentifier = 5,
        callingApTitle = 6,
        callingAeQualifier = 7,
        callingApInvocationIdentifier = 8,
        callingeEInvocationIdentifier = 9,
        senderAcseRequirements = 10,
        mechanismName = 11,
        callingAuthenticationValue = 12,
        applicationContextNameList = 13,
        /// <summary>
        /// Values 14 to 28 are unassigned, so the last two AARQ fields sit at 29 and 30.
        /// </summary>
        implementationInformation = 29,
        userInformation = 30
    }
}

/*
 * Diagnostic codes that an ACSE abort can carry.
 */
namespace Connection.Protocols.OSI.ACSE {
    /// <summary>
    /// The codes start at 1, so an uninitialised value of 0 matches no member.
    /// </summary>
    public enum AbortDiagnostic {
        noReasonGiven = 1,
        protocolError = 2,
        authenticationMechanismNameNotRecognized = 3,
        authenticationMechanismNameRequired = 4,
        authenticationFailure = 5,
        authenticationRequired = 6
    }
}

/*
 * Parameter numbers of the fields in an ACSE AARE response.
 */
namespace Connection.Protocols.OSI.ACSE {
	/// <summary>
	/// Each value is the context tag of the AARE field of that name. Values 12 to 28 are
	/// unassigned, and implementationInformation and userInformation sit at 29 and 30.
	/// </summary>
	public enum AareParameters {
		protocolVersion = 0,
		applicationContextName = 1,
		result = 2,
		resultSourceDiagnostic = 3,
        respondingApTitle = 4,
        respondingAeQualifier = 5, 
        respondingApInvocationIdentifier = 6,
        respondingAeInvocationIdentifier = 7,
        responderAcseRequirements = 8,
        mechanismName = 9,
        respondingAuthenticationValue = 10,
        applicationContextNameList = 11,
        implementationInformation = 29,
        userInformation = 30
	}
}

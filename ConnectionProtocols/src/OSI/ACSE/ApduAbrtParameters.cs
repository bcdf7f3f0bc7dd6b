/*
 * Parameter numbers within an ACSE ABRT message, with userInformation at 30.
 */
namespace Connection.Protocols.OSI.ACSE {
	public enum ApduAbrtParameters {
		abortSource = 0,
		abortDiagnostic = 1,
		userInformation = 30
	}
}

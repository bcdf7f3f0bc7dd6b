/*
 * Tells whether the ACSE service user or the ACSE provider raised an abort.
 */
namespace Connection.Protocols.OSI.ACSE {
	public enum AbortSource {
		acseServiceUser = 0,
		acseServiceProvider = 1
	}
}

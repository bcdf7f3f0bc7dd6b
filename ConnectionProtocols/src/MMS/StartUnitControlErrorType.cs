/*
 * Error codes for an MMS start unit-control failure, numbered from zero.
 */
namespace Connection.Protocols.MMS {
	public enum StartUnitControlErrorType {
		programInvocationName = 0,
		programInvocationState = 1
	}
}

/*
 * Error codes for an MMS stop unit-control failure, numbered from zero.
 */
namespace Connection.Protocols.MMS {
	public enum StopUnitControlErrorType {
		programInvocationName = 0,
		programInvocationState = 1
	}
}

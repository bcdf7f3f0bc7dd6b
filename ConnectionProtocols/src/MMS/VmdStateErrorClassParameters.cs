/*
 * Parameter values for the MMS VMD-state error class, numbered zero to four.
 */
namespace Connection.Protocols.MMS {
	public enum VmdStateErrorClassParameters {
		other = 0,
		vmdStateConflict = 1,
		vmdOperationalProblem = 2,
		domainTransferProblem = 3,
		stateMachineIdInvalid = 4
	}
}

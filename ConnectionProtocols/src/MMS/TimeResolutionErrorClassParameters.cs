/*
 * Parameter values for the MMS time-resolution error class, numbered from zero.
 */
namespace Connection.Protocols.MMS {
	public enum TimeResolutionErrorClassParameters {
		other = 0,
		unsupportableTimeResolution = 1
	}
}

/*
 * Types of TSIP timing packet stored in one byte, with Unknown as zero.
 */
namespace Connection.Protocols.TSIP {
	public enum TsipPacketType:byte {
		Unknown,
		PrimaryTiming,
		SupplementalTiming
	}
}

/*
 * NTP protocol versions stored in one byte, with Unknown as zero.
 */
namespace Connection.Protocols.NTP {
	public enum NtpVersion : byte { 
		Unknown = 0x00, 
		V1 = 0x01, 
		V2 = 0x02, 
		V3 = 0x03, 
		V4 = 0x04 
	}
}

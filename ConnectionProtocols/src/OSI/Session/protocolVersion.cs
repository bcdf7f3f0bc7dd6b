/*
 * Session protocol versions 1 and 2, matching their numeric codes.
 */
namespace Connection.Protocols.OSI.Session { 
    public enum protocolVersion {
		Version1 = 0x01,
		Version2 = 0x02
	}
}

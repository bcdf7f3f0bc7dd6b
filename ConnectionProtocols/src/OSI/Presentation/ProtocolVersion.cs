/*
 * Presentation protocol versions, with version1 as the only member.
 */
namespace Connection.Protocols.OSI.Presentation {
    public enum ProtocolVersion {
        version1 = 0
    }
}

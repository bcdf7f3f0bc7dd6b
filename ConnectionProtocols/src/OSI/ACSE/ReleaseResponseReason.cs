/*
 * Reasons for an ACSE release response, with the user-defined reason at 30.
 */
namespace Connection.Protocols.OSI.ACSE {
    public enum ReleaseResponseReason {
        normal = 0,
        not_finished = 1,
        user_defined = 30,
    }
}

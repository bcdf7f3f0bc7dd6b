/*
 * Reasons for an ACSE release request, with the user-defined reason at 30.
 */
namespace Connection.Protocols.OSI.ACSE {
    public enum ReleaseRequestReason {
        normal = 0,
        urgent = 1,
        user_defined = 30
    }
}

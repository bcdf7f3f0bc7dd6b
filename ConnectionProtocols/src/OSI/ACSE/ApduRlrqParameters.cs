/*
 * Parameter numbers within an ACSE release request, with userInformation at 30.
 */
namespace Connection.Protocols.OSI.ACSE {
    public enum ApduRlrqParameters {
        reason = 0,
        userInformation = 30,
    }
}

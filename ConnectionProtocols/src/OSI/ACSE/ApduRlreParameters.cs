/*
 * Parameter numbers within an ACSE release response, with userInformation at 30.
 */
namespace Connection.Protocols.OSI.ACSE {
    public enum ApduRlreParameters {
        reason = 0,
        userInformation = 30,
    }
}

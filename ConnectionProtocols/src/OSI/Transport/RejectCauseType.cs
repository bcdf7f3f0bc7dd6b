/*
 * Causes for rejecting a COTP TPDU, with implicit values zero to three.
 */
namespace Connection.Protocols.OSI.Transport {
    public enum RejectCauseType {
        ReasonNotSpecified, 
        InvalidParameterCode, 
        InvalidTpduType, 
        InvalidParameterValue
    }
}

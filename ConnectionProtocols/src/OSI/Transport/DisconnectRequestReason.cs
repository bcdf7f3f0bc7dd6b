/*
 * Reasons for a COTP disconnect request, with implicit values zero to three.
 */
namespace Connection.Protocols.OSI.Transport {
    public enum DisconnectRequestReason {
        ReasonNotSpecified, 
        CongestionAtTsap, 
        SessionEntityNotAttachedToTsap, 
        AddressUnknown
    }
}

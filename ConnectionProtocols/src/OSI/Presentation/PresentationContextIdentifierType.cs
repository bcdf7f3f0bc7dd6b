/*
 * Presentation context identifiers, with 1 for ACSE and 3 for MMS data.
 */
namespace Connection.Protocols.OSI.Presentation {
    public enum PresentationContextIdentifierType { 
        acse = 0x01, 
        mms = 0x03
    }
}

/*
 * Encoding choices for external data, numbered from zero: single ASN.1, octet-aligned or
 * arbitrary.
 */
namespace Connection.Protocols.OSI.ACSE {
    public enum EncodingType {
        singleAsn1Type = 0,
        octetAligned = 1,
        arbitrary = 2,
    };
}

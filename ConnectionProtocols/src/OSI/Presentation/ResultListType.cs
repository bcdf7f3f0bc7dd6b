/*
 * Field numbers within one entry of a presentation result list, numbered zero to two.
 */
namespace Connection.Protocols.OSI.Presentation {
    public enum ResultListType {
        result = 0,
        transferSyntaxName = 1,
        providerReason = 2
    }
}

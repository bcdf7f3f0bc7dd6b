/*
 * Declares an empty base class that the BER element type derives from.
 */
namespace Connection.Protocols.ASN_1
{
    public class ASN_1
    {
    }
}

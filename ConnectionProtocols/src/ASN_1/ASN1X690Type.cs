/*
 * Names the four BER tag classes and the primitive or constructed encoding form.
 */
namespace Connection.Protocols.ASN_1
{
	public enum Asn1BerClassOfTag
    {
        Universal,
        Application,
        ContextSpecific,
        Private
    }

	public enum Asn1BerType
    {
        Primitive,
        Constructed
    }
}

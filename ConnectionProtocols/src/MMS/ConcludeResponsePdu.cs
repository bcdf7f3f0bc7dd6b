/*
 * Encodes the conclude response as a context-specific primitive BER element tagged with its enum
 * value and carrying no content bytes.
 */
using Connection.Protocols.ASN_1;
using System.Collections.Generic;

namespace Connection.Protocols.MMS
{
	public class ConcludeResponsePdu:MmsPdu
	{
		public override MmsPduType Type {
			get {
				return MmsPduType.concludeResponsePDU;
			}
		}
		public List<byte> GetBytes()
		{
			BER ber =new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)MmsPduType.concludeResponsePDU, new List<byte>());
			return ber.GetBytes();
		}
	}
}

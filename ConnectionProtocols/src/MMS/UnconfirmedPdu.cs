/*
 * Produces the encoded bytes of five MMS PDUs whose bodies are empty. Each class pairs a Type
 * override with a GetBytes that builds one context-specific BER element from that Type's number
 * and an empty list, then returns its bytes. The classes share no state, so GetBytes can be called
 * in any order or repeatedly.
 */
using System.Collections.Generic;
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.MMS
{
	/// <summary>
	/// These PDU types encode only an empty context-specific element with the tag of their Type:
	/// constructed, but primitive for the Unsigned32 cancel request and response.
	/// </summary>
	public class UnconfirmedPdu : MmsPdu
	{
		/// <summary>
		/// GetBytes casts this value to int as the tag number, so changing the enum value changes
		/// the encoded tag.
		/// </summary>
		public override MmsPduType Type { get { return MmsPduType.unconfirmedPDU; } }

		public List<byte> GetBytes()
		{
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed,
				(int)Type, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
	public class RejectPdu : MmsPdu
	{
		public override MmsPduType Type { get { return MmsPduType.rejectPDU; } }

		public List<byte> GetBytes()
		{
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed,
				(int)Type, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
	public class CancelRequestPdu : MmsPdu
	{
		public override MmsPduType Type { get { return MmsPduType.cancelRequestPDU; } }

		public List<byte> GetBytes()
		{
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive,
				(int)Type, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
	public class CancelResponsePdu : MmsPdu
	{
		public override MmsPduType Type { get { return MmsPduType.cancelResponsePDU; } }

		public List<byte> GetBytes()
		{
			// Same as CancelRequestPdu except for the tag number, so on the wire the two differ
			// only by their Type.
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive,
				(int)Type, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
	public class CancelErrorPdu : MmsPdu
	{
		public override MmsPduType Type { get { return MmsPduType.cancelErrorPDU; } }

		public List<byte> GetBytes()
		{
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed,
				(int)Type, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
}

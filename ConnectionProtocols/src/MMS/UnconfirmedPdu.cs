using System.Collections.Generic;
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.MMS
{
	/// <summary>
	/// These PDU types encode only an empty context-specific primitive element with tag 11, the
	/// same bytes for every class here, whatever their Type property says.
	/// </summary>
	public class UnconfirmedPdu : MmsPdu
	{
		public override MmsPduType Type { get { return MmsPduType.unconfirmedPDU; } }

		public List<byte> GetBytes()
		{
			// The tag is the fixed value 11 and not (int)Type, so the encoded bytes do not depend
			// on this class.
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive,
				11, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
	public class RejectPdu : MmsPdu
	{
		public override MmsPduType Type { get { return MmsPduType.rejectPDU; } }

		public List<byte> GetBytes()
		{
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive,
				11, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
	public class CancelRequestPdu : MmsPdu
	{
		public override MmsPduType Type { get { return MmsPduType.cancelRequestPDU; } }

		public List<byte> GetBytes()
		{
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive,
				11, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
	public class CancelResponsePdu : MmsPdu
	{
		public override MmsPduType Type { get { return MmsPduType.cancelResponsePDU; } }

		public List<byte> GetBytes()
		{
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive,
				11, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
	public class CancelErrorPdu : MmsPdu
	{
		public override MmsPduType Type { get { return MmsPduType.cancelErrorPDU; } }

		public List<byte> GetBytes()
		{
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive,
				11, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
}

using System.Collections.Generic;
using Connection.Protocols.ASN_1;
using System;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
	/// <summary>
	/// Encodes and decodes exactly like InitiateRequestPdu; only the reported Type differs.
	/// </summary>
	public class InitiateResponsePdu : InitiateRequestPdu
	{
		public override MmsPduType Type { get { return MmsPduType.initiateResponsePDU; } }
	}
	public class InitiateErrorPdu : MmsPdu
	{
		public override MmsPduType Type { get { return MmsPduType.initiateErrorPDU; } }

		public List<byte> GetBytes()
		{
			// Same fixed empty element with tag 11 as the other stub PDUs, independent of Type.
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive,
				11, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
}

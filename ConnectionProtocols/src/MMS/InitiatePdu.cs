/*
 * Two MMS PDU types: a response that reuses its base class and changes only Type, and an error PDU
 * with no content.
 */
using System.Collections.Generic;
using Connection.Protocols.ASN_1;
using System;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
	public class InitiateResponsePdu : InitiateRequestPdu
	{
		/// <summary>
		/// Overriding Type is the only change from the base class.
		/// </summary>
		public override MmsPduType Type { get { return MmsPduType.initiateResponsePDU; } }
	}
	public class InitiateErrorPdu : MmsPdu
	{
		public override MmsPduType Type { get { return MmsPduType.initiateErrorPDU; } }

		public List<byte> GetBytes()
		{
			// An empty constructed element with the tag of Type.
			BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed,
				(int)Type, new List<byte>());
			return BerConcludeRequestPdu.GetBytes();
		}
	}
}

/*
 * Holds a version number and two lists of option values, and encodes them as three
 * context-specific primitive BER elements tagged 0, 1 and 2. The three are concatenated with no
 * enclosing element around them.
 */
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;
using System;

namespace Connection.Protocols.MMS
{
	public class InitRequestDetail
	{
		public short proposedVersionNumber { get; set; }
		public List<ParameterSupportOptions> proposedParameterCBB { get; set; }
		public List<ServiceSupportOptions> servicesSupportedCalling { get; set; }

		public InitRequestDetail(short _proposedVersionNumber,
			List<ParameterSupportOptions> _proposedParameterCBB,
			List<ServiceSupportOptions> _servicesSupportedCalling)
		{
			proposedVersionNumber = _proposedVersionNumber;
			proposedParameterCBB = _proposedParameterCBB;
			servicesSupportedCalling = _servicesSupportedCalling;
		}

		public List<byte> GetBytes()
		{
			// BitConverter gives the short's bytes in host order. Reversing them gives big-endian
			// on a little-endian host, so 1 becomes 00 01, always two bytes.
			var proposedVersionNumberBer = new BER(Asn1BerClassOfTag.ContextSpecific,
				Asn1BerType.Primitive, 0, BitConverter.GetBytes(proposedVersionNumber).Reverse().ToList());

			// Each enum value is cast to a byte and passed, along with 11, to BerStatic.BitString,
			// which builds the bit-string contents.
			var proposedParameterCBBBer = new BER(Asn1BerClassOfTag.ContextSpecific,
				Asn1BerType.Primitive, 1,
				BerStatic.BitString(11, proposedParameterCBB.Select(p => (byte)p).ToList()));

			var servicesSupportedCallingBer = new BER(Asn1BerClassOfTag.ContextSpecific,
				Asn1BerType.Primitive, 2, BerStatic.BitString(85,
				servicesSupportedCalling.Select(p => (byte)p).ToList()));

			List<byte> data = new List<byte>();
			data.AddRange(proposedVersionNumberBer.GetBytes());
			data.AddRange(proposedParameterCBBBer.GetBytes());
			data.AddRange(servicesSupportedCallingBer.GetBytes());

			return data;
		}
	}
}

/*
 * Reads and writes a conclude error code as one content byte of a context-specific primitive BER
 * element tagged with the conclude value of ErrorClassType. GetBytes wraps Error in that element.
 * Parse decodes the element from the front of the list, requires a matching tag and a code of 0 or
 * 1, stores the code in Error, and then drops the element from the list.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class ConcludeErrorClass : ErrorClass
    {
        public override ErrorClassType Type
        {
            get { return ErrorClassType.conclude; }
        }

        public ConcludeErrorClassParameters Error { get; set; }

        public ConcludeErrorClass()
        {
        }

        public ConcludeErrorClass(ConcludeErrorClassParameters error)
            : base()
        {
            Error = error;
        }

        public override List<byte> GetBytes()
        {
            BER ber;
            ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, new List<byte>()
            {
					(byte)this.Error		
            });
            return ber.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
		{
			// The name is appended first, so every outcome, success included, extends the
			// breadcrumb in message.
			message = string.Format("{0}->ConcludeErrorClass", message);

			BER ber;
			ber = new BER(data);
			if (ber.InvalidStructure == true)
			{
				message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
				return false;
			}

			var mismatch = BER.CompareIdentifier(
					Asn1BerClassOfTag.ContextSpecific,
					Asn1BerType.Primitive,
					(int)this.Type,
					ber.Identifier.Class,
					ber.Identifier.Type,
					ber.Identifier.TagNumber);
			if (mismatch == string.Empty)
			{
				if (ber.Data.Count < 1)
				{
					message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
					return false;
				}
				// Only 0 and 1 pass; a code of 2 is rejected with 1 named as the limit.
				if (ber.Data.First() > 1)
				{
					message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)1);
					return false;
				}
				Error = (ConcludeErrorClassParameters)ber.Data.First();
			}
			else
			{
				message = string.Format("{0}: {1}", message, mismatch);
				return false;
			}

			// Only the first content byte was read. Any further content bytes are skipped along
			// with the rest of the element.
			data = data.Skip(ber.Length).ToList();
			return true;
		}
	}
}

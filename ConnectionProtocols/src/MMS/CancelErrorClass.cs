/*
 * Reads and writes a cancel error code as one content byte of a context-specific primitive BER
 * element tagged with the cancel value of ErrorClassType. GetBytes builds that element from Error.
 * Parse checks the structure, then the tag, then the code range. On success it sets Error and
 * removes the element from the caller's list through the ref parameter.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class CancelErrorClass : ErrorClass
    {
        public override ErrorClassType Type
        {
            get { return ErrorClassType.cancel; }
        }

        public CancelErrorClassParameters Error { get; set; }

        public CancelErrorClass()
        {
        }

        public CancelErrorClass(CancelErrorClassParameters error)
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
			message = string.Format("{0}->CancelErrorClass", message);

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
			// An empty string from CompareIdentifier means the class, type and tag number all
			// matched.
			if (mismatch == string.Empty)
			{
				if (ber.Data.Count < 1)
				{
					message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
					return false;
				}
				// Codes 0, 1 and 2 pass. A code of 3 fails, and the message names 2 as the limit;
				// Error is then left as it was.
				if (ber.Data.First() > 2)
				{
					message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)2);
					return false;
				}
				Error = (CancelErrorClassParameters)ber.Data.First();
			}
			else
			{
				message = string.Format("{0}: {1}", message, mismatch);
				return false;
			}

			// Data is shortened only here, so a rejected element stays in place for the caller.
			data = data.Skip(ber.Length).ToList();
			return true;
		}
	}
}

/*
 * Reads and writes a file error code as one content byte of a context-specific primitive BER
 * element tagged with the file value of ErrorClassType. GetBytes wraps Error in that element.
 * Parse decodes the element at the front of the list, requires a matching tag and a code from 0 to
 * 9, sets Error, and hands back the remaining bytes through the ref parameter.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class FileErrorClass : ErrorClass
    {
        public override ErrorClassType Type
        {
            get { return ErrorClassType.file; }
        }

        public FileErrorClassParameters Error { get; set; }

        public FileErrorClass()
        {
        }

        public FileErrorClass(FileErrorClassParameters error)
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
			message = string.Format("{0}->FileErrorClass", message);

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
			// A non-empty result from CompareIdentifier is the reason for the mismatch and goes
			// into message.
			if (mismatch == string.Empty)
			{
				if (ber.Data.Count < 1)
				{
					message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
					return false;
				}
				// The range is 0 to 9. A code of 10 fails with 9 quoted as the limit, and Error
				// keeps its previous value.
				if (ber.Data.First() > 9)
				{
					message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)9);
					return false;
				}
				Error = (FileErrorClassParameters)ber.Data.First();
			}
			else
			{
				message = string.Format("{0}: {1}", message, mismatch);
				return false;
			}

			// Data changes only on success, so a failed parse leaves the caller's position
			// unchanged.
			data = data.Skip(ber.Length).ToList();
			return true;
		}
	}
}

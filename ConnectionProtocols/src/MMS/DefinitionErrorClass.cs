/*
 * Reads and writes a definition error code as a single content byte in a context-specific
 * primitive BER element tagged with the definition value of ErrorClassType. GetBytes builds the
 * element from Error. Parse checks the BER structure, the tag and the code range 0 to 6, in that
 * order. It sets Error only when all three pass, and only then removes the element from the list.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class DefinitionErrorClass : ErrorClass
    {
        public override ErrorClassType Type
        {
            get { return ErrorClassType.definition; }
        }

        public DefinitionErrorClassParameters Error { get; set; }

        public DefinitionErrorClass()
        {
        }

        public DefinitionErrorClass(DefinitionErrorClassParameters error)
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
			message = string.Format("{0}->DefinitionErrorClass", message);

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
				// An element with an empty value is rejected before the first content byte is
				// read.
				if (ber.Data.Count < 1)
				{
					message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
					return false;
				}
				// Codes 0 through 6 pass. For example, a code of 7 fails, and the message quotes 6
				// as the limit.
				if (ber.Data.First() > 6)
				{
					message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)6);
					return false;
				}
				Error = (DefinitionErrorClassParameters)ber.Data.First();
			}
			else
			{
				message = string.Format("{0}: {1}", message, mismatch);
				return false;
			}

			// The element is removed only on success; failures return with data untouched.
			data = data.Skip(ber.Length).ToList();
			return true;
		}
	}
}

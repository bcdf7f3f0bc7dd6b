/*
 * Reads and writes an initiate error code as one content byte of a context-specific primitive BER
 * element tagged with the initiate value of ErrorClassType. GetBytes builds the element from
 * Error. Parse checks the structure, the tag and the range 0 to 7. When all three pass, it stores
 * the code and removes the element from the caller's list.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class InitiateErrorClass : ErrorClass
    {
        public override ErrorClassType Type
        {
            get { return ErrorClassType.initiate; }
        }

        public InitiateErrorClassParameters Error { get; set; }

        public InitiateErrorClass()
        {
        }

        public InitiateErrorClass(InitiateErrorClassParameters error)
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
			// Appended first, so any later reason follows "->InitiateErrorClass: " in message.
			message = string.Format("{0}->InitiateErrorClass", message);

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
				// Codes 0 through 7 pass. A code of 8 fails, and the message names 7 as the limit.
				if (ber.Data.First() > 7)
				{
					message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)7);
					return false;
				}
				Error = (InitiateErrorClassParameters)ber.Data.First();
			}
			else
			{
				message = string.Format("{0}: {1}", message, mismatch);
				return false;
			}

			// This is reached only after every check has passed. Until then, data still holds the
			// whole element.
			data = data.Skip(ber.Length).ToList();
			return true;
		}
	}
}

/*
 * Reads and writes an application-reference error as a single-byte code inside a context-specific
 * primitive BER element. The element's tag number is the applicationReference value of
 * ErrorClassType. GetBytes wraps Error in that element. Parse decodes the element at the front of
 * the list, checks its tag and that the code is 0 to 4, sets Error, and removes the element from
 * the list.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class ApplicationReferenceErrorClass : ErrorClass
    {
        public override ErrorClassType Type
        {
            get { return ErrorClassType.applicationReference; }
        }

        public ApplicationReferenceErrorClassParameters Error { get; set; }

        public ApplicationReferenceErrorClass()
        {
        }

        public ApplicationReferenceErrorClass(ApplicationReferenceErrorClassParameters error)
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
			// The class name is appended before any check, so a failure message reads like a path
			// ending in "->ApplicationReferenceErrorClass: " plus the reason.
			message = string.Format("{0}->ApplicationReferenceErrorClass", message);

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
			// CompareIdentifier returns an empty string on a tag match; any other text describes
			// the mismatch and is appended to message.
			if (mismatch == string.Empty)
			{
				if (ber.Data.Count < 1)
				{
					message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
					return false;
				}
				if (ber.Data.First() > 4)
				{
					message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)4);
					return false;
				}
				Error = (ApplicationReferenceErrorClassParameters)ber.Data.First();
			}
			else
			{
				message = string.Format("{0}: {1}", message, mismatch);
				return false;
			}

			// Every failure path above leaves data unchanged. Only success drops the first
			// ber.Length bytes, so the caller continues with the bytes that follow.
			data = data.Skip(ber.Length).ToList();
			return true;
		}
	}
}

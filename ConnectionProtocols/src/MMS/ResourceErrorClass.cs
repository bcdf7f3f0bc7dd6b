/*
 * Reads and writes a resource error code as one content byte of a context-specific primitive BER
 * element tagged with the resource value of ErrorClassType. GetBytes wraps Error in that element.
 * Parse decodes the element from the front of the list, checks its tag and that the code is 0 to
 * 5, sets Error, and removes the element from the list.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class ResourceErrorClass : ErrorClass
    {
        public override ErrorClassType Type
        {
            get { return ErrorClassType.resource; }
        }

        public ResourceErrorClassParameters Error { get; set; }

        public ResourceErrorClass()
        {
        }

        public ResourceErrorClass(ResourceErrorClassParameters error)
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
			message = string.Format("{0}->ResourceErrorClass", message);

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
				// An empty value is rejected here so that First below always has a byte to return.
				if (ber.Data.Count < 1)
				{
					message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
					return false;
				}
				// Codes 0 through 5 pass. For example, a code of 6 fails, and the message quotes 5
				// as the limit.
				if (ber.Data.First() > 5)
				{
					message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)5);
					return false;
				}
				Error = (ResourceErrorClassParameters)ber.Data.First();
			}
			else
			{
				message = string.Format("{0}: {1}", message, mismatch);
				return false;
			}

			// Data is left unchanged on each failure path; only success removes the element.
			data = data.Skip(ber.Length).ToList();
			return true;
		}
	}
}

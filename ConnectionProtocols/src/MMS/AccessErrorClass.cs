using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Access error class, holding one value from 0 to 4; its Parse reads a tagged element with
    /// identifier, length and value.
    /// </summary>
    public class AccessErrorClass : ErrorClass
    {
        public override ErrorClassType Type
        {
            get { return ErrorClassType.access; }
        }

        public AccessErrorClassParameters Error { get; set; }

        public AccessErrorClass()
        {
        }

        public AccessErrorClass(AccessErrorClassParameters error)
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

        /// <summary>
        /// data must be positioned at the identifier byte of the element, followed by the length
        /// and the value byte.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->AccessErrorClass", message);

			// A list shorter than identifier, length and value is rejected so that indexing below cannot throw.
			if (data.Count < 3)
			{
				message = string.Format("{0}: {1}", message, "Значение не может быть меньше 3 байт");
				return false;
			}
			// Values 0 through 4 pass; a value byte of 5 fails with 4 quoted as the limit.
			if (data[2] > 4)
			{
				message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)4);
				return false;
			}

			Error = (AccessErrorClassParameters)data[2];

			// Consumes only this element (identifier, length and contents); the caller receives the
			// rest.
			data = data.Skip(2 + data[1]).ToList();
			return true;
		}
	}
}

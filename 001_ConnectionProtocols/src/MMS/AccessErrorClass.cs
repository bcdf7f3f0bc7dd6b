using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Access error class, holding one value from 0 to 4; its Parse reads a bare value byte, not a
    /// tagged element.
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
            ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, (List<byte>)new List<byte>()
            {
					(byte)this.Error		
            });
            return ber.GetBytes();
        }

        /// <summary>
        /// data must already be positioned at the value byte itself, because this Parse reads no
        /// identifier or length.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
		{
			message = string.Format("{0}->AccessErrorClass", message);

			// An empty list is rejected so that First() below cannot throw.
			if (data.Count < 1)
			{
				message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
				return false;
			}
			// Values 0 through 4 pass; a first byte of 5 fails with 4 quoted as the limit.
			if (data.First() > 4)
			{
				message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)4);
				return false;
			}

			Error = (AccessErrorClassParameters)data.First();

			// Consumes everything left in data, not just one byte; the caller receives an empty
			// list.
			data = data.Skip(data.Count).ToList();
			return true;
		}
	}
}

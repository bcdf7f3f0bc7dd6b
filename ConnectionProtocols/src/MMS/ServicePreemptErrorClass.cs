/*
 * Reads and writes a service-preempt error code as one content byte of a context-specific
 * primitive BER element tagged with the servicePreempt value of ErrorClassType. GetBytes wraps
 * Error in that element. Parse decodes the element at the front of the list. It rejects an
 * unreadable structure, a different tag, an empty value or a code above 3. Otherwise it sets Error
 * and removes the element so the caller can go on with the following bytes.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class ServicePreemptErrorClass : ErrorClass
    {
        public override ErrorClassType Type
        {
            get { return ErrorClassType.servicePreempt; }
        }

        public ServicePreemptErrorClassParameters Error { get; set; }

        public ServicePreemptErrorClass()
        {
        }

        public ServicePreemptErrorClass(ServicePreemptErrorClassParameters error)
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
            // Appended before any check, so a failure message reads like a path ending in
            // "->ServicePreemptErrorClass: " plus the reason.
            message = string.Format("{0}->ServicePreemptErrorClass", message);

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
                // An element with an empty value fails here before First is called.
                if (ber.Data.Count < 1)
                {
                    message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
                    return false;
                }
                // Codes 0 through 3 pass. A code of 4 fails, and the message quotes 3 as the
                // limit.
                if (ber.Data.First() > 3)
                {
                    message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)3);
                    return false;
                }
                Error = (ServicePreemptErrorClassParameters)ber.Data.First();
            }
            else
            {
                message = string.Format("{0}: {1}", message, mismatch);
                return false;
            }

            // This is reached only on success; each failure above returns with data untouched.
            data = data.Skip(ber.Length).ToList();
            return true;
        }
    }
}

/*
 * Reads and writes a service error code as one content byte of a context-specific primitive BER
 * element tagged with the service value of ErrorClassType. GetBytes builds the element from Error.
 * Parse checks, in order, that a BER element can be read, that its tag matches, and that its first
 * content byte is 0 to 5. It then stores that byte in Error and returns the bytes after the
 * element through the ref parameter.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class ServiceErrorClass : ErrorClass
    {
        public override ErrorClassType Type
        {
            get { return ErrorClassType.service; }
        }

        public ServiceErrorClassParameters Error { get; set; }

        public ServiceErrorClass()
        {
        }

        public ServiceErrorClass(ServiceErrorClassParameters error)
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
            // The class name is added before any check, so every result, success included, extends
            // message.
            message = string.Format("{0}->ServiceErrorClass", message);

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
            // CompareIdentifier returns an empty string on a match; any other text is the reason
            // for the mismatch.
            if (mismatch == string.Empty)
            {
                if (ber.Data.Count < 1)
                {
                    message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
                    return false;
                }
                // Codes 0 through 5 pass. A code of 6 fails with 5 named as the limit, and Error
                // is not changed.
                if (ber.Data.First() > 5)
                {
                    message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)5);
                    return false;
                }
                Error = (ServiceErrorClassParameters)ber.Data.First();
            }
            else
            {
                message = string.Format("{0}: {1}", message, mismatch);
                return false;
            }

            // Only the first content byte was used; this step drops the rest of the element as
            // well.
            data = data.Skip(ber.Length).ToList();
            return true;
        }
    }
}

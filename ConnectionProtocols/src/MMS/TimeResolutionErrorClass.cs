/*
 * Reads and writes a time-resolution error code as one content byte of a context-specific
 * primitive BER element tagged with the timeResolution value of ErrorClassType. GetBytes builds
 * the element from Error. Parse checks the structure, the tag and that the code is 0 or 1. It
 * stores the code in Error and only then removes the element from the caller's list.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class TimeResolutionErrorClass : ErrorClass
    {
        public override ErrorClassType Type
        {
            get { return ErrorClassType.timeResolution; }
        }

        public TimeResolutionErrorClassParameters Error { get; set; }

        public TimeResolutionErrorClass()
        {
		}

		public TimeResolutionErrorClass(TimeResolutionErrorClassParameters error)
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
			message = string.Format("{0}->TimeResolutionErrorClass", message);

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
			// An empty string from CompareIdentifier means the tag matched; anything else is
			// appended as the reason.
			if (mismatch == string.Empty)
			{
				if (ber.Data.Count < 1)
				{
					message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");
					return false;
				}
				// Only 0 and 1 pass. A code of 2 fails with 1 named as the limit, and Error keeps
				// its previous value.
				if (ber.Data.First() > 1)
				{
					message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", (byte)1);
					return false;
				}
				Error = (TimeResolutionErrorClassParameters)ber.Data.First();
			}
			else
			{
				message = string.Format("{0}: {1}", message, mismatch);
				return false;
			}

			// Data is shortened only here, so a rejected element remains at the front of the list.
			data = data.Skip(ber.Length).ToList();
			return true;
		}
	}
}

/*
 * Base for the error-class elements. Subclasses override Type, GetBytes and Parse for their own
 * tag and code range.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class ErrorClass
    {
        public virtual ErrorClassType Type { get; set; }
        public virtual List<byte> GetBytes()
        {
            return new List<byte>();
        }
        /// <summary>
        /// This default Parse only checks that a BER element can be read and skips it. It does not
        /// check the tag and does not add to the message on success.
        /// </summary>
        public virtual bool Parse(ref string message, ref List<byte> data)
        {
            BER ber;
            ber = new BER(data);

            if (ber.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            data = data.Skip(ber.Length).ToList();
            return true;
        }
    }
}

/*
 * Base for confirmed MMS service responses: the default encoding is empty and the default decoding
 * only skips one element.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class ConfirmedServiceResponse
    {
        public virtual ConfirmedServiceResponseType Type { get; set; }

        public virtual List<byte> GetBytes()
        {
            return new List<byte>();
        }

        /// <summary>
        /// Checks that data starts with a well-formed BER element, then drops that element unread.
        /// On failure it appends the parse error to message.
        /// </summary>
        public virtual bool Parse(ref string message, ref List<byte> data)
        {
            BER ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            data = data.Skip(ber.Length).ToList();
            return true;
        }
    }
}

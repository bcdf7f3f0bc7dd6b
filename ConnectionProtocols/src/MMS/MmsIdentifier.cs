/*
 * Holds an MMS identifier as a string and converts it to and from UTF-8 bytes. The bytes are
 * either bare, for use inside a context-specific tag, or wrapped in universal tag 26
 * (VisibleString).
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.MMS
{
    public class MmsIdentifier
    {
        public string Value { get; set; }

        public MmsIdentifier() { }

        public MmsIdentifier(string value)
        {
            Value = value;
        }

        public MmsIdentifier(List<byte> value)
        {
            Value = Encoding.UTF8.GetString(value.ToArray(), 0, value.Count);
        }

        /// <summary>
        /// Value must be set, because a null string cannot be encoded here.
        /// </summary>
        public List<byte> GetBytes()
        {
            return Encoding.UTF8.GetBytes(Value).ToList();
        }

        public List<byte> UniversalGetBytes()
        {
            BER ber = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 26, GetBytes());
            return ber.GetBytes();
        }

        /// <summary>
        /// Treats all of data as the identifier text and consumes it, leaving data empty, so
        /// callers must pass only an element's content bytes. Input longer than
        /// MmsFeatures.GetMaxIdentifier() bytes is rejected before decoding.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            if (data.Count > MmsFeatures.GetMaxIdentifier())
            {
                message = string.Format("{0}: размер Identifier превышает допустимое значений - {1}", message, MmsFeatures.GetMaxIdentifier());
                return false;
            }

            Value = Encoding.UTF8.GetString(data.ToArray(), 0, data.Count);
            data = data.Skip(data.Count).ToList();
            return true;
        }

        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Identifier", message);

            BER ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Only a universal primitive element with tag 26 is accepted. Its content goes to
            // Parse, and the whole element is then skipped in data.
            string error = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 26, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (error == string.Empty)
            {
                List<byte> apdu = ber.Data;
                if (!Parse(ref message, ref apdu)) return false;
            }
            else
            {
                message = string.Format("{0}: {1}", message, error);
                return false;
            }

            data = data.Skip(ber.Length).ToList();
            return true;
        }
    }
}

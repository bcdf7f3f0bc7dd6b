/*
 * Keeps an octet string as raw bytes in a universal primitive BER element with tag 4. All four
 * methods are virtual, so subtypes such as MmsTimeOfDay and MmsUtcTime can change the length rule
 * and the tag. UniversalParse calls Parse through the virtual slot, so a subtype that overrides
 * only Parse still gets its own length rule with tag 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    public class MmsOctetString
    {
        public List<byte> Value { get; set; }

        public MmsOctetString() { }
        public MmsOctetString(List<byte> value) { Value = value; }

        public virtual List<byte> GetBytes()
        {
            return Value;
        }
        public virtual List<byte> UniversalGetBytes()
        {
            BER boolean = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 4, GetBytes());
            return boolean.GetBytes();
        }

        public virtual bool Parse(ref string message, ref List<byte> data)
        {
            // Only an upper bound of 255 bytes is checked, so empty contents are accepted, unlike
            // the other raw-byte types.
            if (data.Count > 255)
            {
                message = string.Format("{0}: размер OctetString превышает допустимое значений - 255", message);
                return false;
            }
            // Stores the incoming list itself; data is then pointed at a new empty list, leaving
            // Value intact.
            Value = data;
            data = data.Skip(data.Count).ToList();
            return true;
        }
        public virtual bool UniversalParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->OctetString", message);

            BER boolean = new BER(data);
            if (boolean.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            else
            {
                // Tag number 4 is checked along with class and form.
                string error = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 4,
                    boolean.Identifier.Class, boolean.Identifier.Type, boolean.Identifier.TagNumber);
                if (error == string.Empty)
                {
                    List<byte> boolean_data = boolean.Data;
                    if (!Parse(ref message, ref boolean_data))
                        return false;
                }
                else
                {
                    message = string.Format("{0}: {1}", message, error);
                    return false;
                }
            }
            // Advanced only after success.
            data = data.Skip(boolean.Length).ToList();
            return true;
        }
    }
}

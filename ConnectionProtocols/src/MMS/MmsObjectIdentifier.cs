/*
 * Keeps object-identifier contents as raw bytes, without splitting them into arcs, and encodes
 * them as a universal primitive BER element with tag 6. UniversalParse checks the class, form and
 * tag number of the element at the front of data. It hands the contents to Parse, which accepts 1
 * to 255 bytes, and then removes the whole element from data. Parse stores the bytes and empties
 * its own list.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class MmsObjectIdentifier
    {
        public List<byte> Value { get; set; }

        public MmsObjectIdentifier() { }
        public MmsObjectIdentifier(List<byte> value) { Value = value; }

        public List<byte> GetBytes()
        {
            // The result is the stored list itself, so a caller that changes it changes Value.
            return Value;
        }
        public List<byte> UniversalGetBytes()
        {
            BER boolean = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 6, GetBytes());
            return boolean.GetBytes();
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            // Contents must hold 1 to 255 bytes.
            if (data.Count < 1)
            {
                message = string.Format("{0}: размер ObjectIdentifier меньше допустимого значения 1", message);
                return false;
            }
            if (data.Count > 255)
            {
                message = string.Format("{0}: размер ObjectIdentifier превышает допустимое значений - 255", message);
                return false;
            }
            // Value keeps the list it was given; data is then pointed at an empty list rather than
            // cleared, so Value is unaffected.
            Value = data;
            data = data.Skip(data.Count).ToList();
            return true;
        }
        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ObjectIdentifier", message);

            BER boolean = new BER(data);
            if (boolean.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            else
            {
                // Tag 6 is compared too, so elements with other universal tags fail here.
                string error = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 6,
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
            // Only successful parses advance data.
            data = data.Skip(boolean.Length).ToList();
            return true;
        }
    }
}

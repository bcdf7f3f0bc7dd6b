/*
 * Keeps generalized-time contents as raw bytes without reading the characters, and encodes them as
 * a universal primitive BER element with tag 24. UniversalParse checks the class, form and tag
 * number of the element at the front of data. It hands the contents to Parse, which accepts 1 to
 * 255 bytes, and then drops the element from data. Parse itself stores the list in Value and then
 * empties the list it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    public class MmsGeneralizedTime
    {
        public List<byte> Value { get; set; }

        public MmsGeneralizedTime() { }
        public MmsGeneralizedTime(List<byte> value) { Value = value; }

        public List<byte> GetBytes()
        {
            // Returns the stored list itself, not a copy.
            return Value;
        }
        public List<byte> UniversalGetBytes()
        {
            BER boolean = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 24, GetBytes());
            return boolean.GetBytes();
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            // Length rule: 1 to 255 content bytes.
            if (data.Count < 1)
            {
                message = string.Format("{0}: размер GeneralizedTime меньше допустимого значения 1", message);
                return false;
            }
            if (data.Count > 255)
            {
                message = string.Format("{0}: размер GeneralizedTime превышает допустимое значений - 255", message);
                return false;
            }
            // Value keeps the incoming list; the ref variable is then pointed at an empty list, so
            // the stored bytes remain.
            Value = data;
            data = data.Skip(data.Count).ToList();
            return true;
        }
        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->GeneralizedTime", message);

            BER boolean = new BER(data);
            if (boolean.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            else
            {
                // Tag number 24 is checked along with class and form.
                string error = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 24,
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
            // data is advanced only here, after success.
            data = data.Skip(boolean.Length).ToList();
            return true;
        }
    }
}

/*
 * Keeps bit-string contents as raw bytes without reading the bits, and encodes them as a universal
 * primitive BER element with tag 3. UniversalParse reads one element from the front of data and
 * checks its class, form and tag number. It passes the contents to Parse, which accepts 1 to 255
 * bytes, and then drops the element from data. GetBytes and Parse deal only with the contents;
 * UniversalGetBytes and UniversalParse deal with the whole element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    public class MmsBitString
    {
        public List<byte> Value { get; set; }

        public MmsBitString() { }
        public MmsBitString(List<byte> value) { Value = value; }

        public List<byte> GetBytes()
        {
            // The list in Value is returned itself, so changing the result changes Value.
            return Value;
        }
        public List<byte> UniversalGetBytes()
        {
            BER boolean = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 3, GetBytes());
            return boolean.GetBytes();
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            // Contents must be 1 to 255 bytes long; empty contents are refused.
            if (data.Count < 1)
            {
                message = string.Format("{0}: размер Bitstring меньше допустимого значения 1", message);
                return false;
            }
            if (data.Count > 255)
            {
                message = string.Format("{0}: размер Bitstring превышает допустимое значений - 255", message);
                return false;
            }
            // Value keeps the list passed in; only the ref variable is then pointed at a new empty
            // list, so the stored bytes are not cleared.
            Value = data;
            data = data.Skip(data.Count).ToList();
            return true;
        }
        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Bitstring", message);

            BER boolean = new BER(data);
            if (boolean.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            else
            {
                // This overload also checks the tag number, so any universal primitive element
                // other than tag 3 fails here.
                string error = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 3,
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
            // Reached only on success, so data is unchanged after any failure.
            data = data.Skip(boolean.Length).ToList();
            return true;
        }
    }
}

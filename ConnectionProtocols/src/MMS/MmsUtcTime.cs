/*
 * Narrows the octet string to contents of exactly 8 bytes and moves it to universal tag 23,
 * keeping the bytes raw. Both UniversalGetBytes and UniversalParse are overridden to use that tag.
 * UniversalParse hands the contents to the 8-byte Parse before dropping the whole element from
 * data.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class MmsUtcTime : MmsOctetString
    {
        public MmsUtcTime() { }
        public MmsUtcTime(List<byte> value) { Value = value; }

        public override List<byte> GetBytes()
        {
            return Value;
        }
        public override List<byte> UniversalGetBytes()
        {
            BER boolean = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 23, GetBytes());
            return boolean.GetBytes();
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            // Any length other than 8, including 0, is refused.
            if (data.Count != 8)
            {
                message = string.Format("{0}: размер UtcTime не является допустимым значением (8)", message);
                return false;
            }
            // Keeps the incoming list; data is then pointed at an empty list, so Value is
            // unaffected.
            Value = data;
            data = data.Skip(data.Count).ToList();
            return true;
        }
        public override bool UniversalParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->UtcTime", message);

            BER boolean = new BER(data);
            if (boolean.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            else
            {
                // Tag 23 takes the place of the base class's tag 4 here.
                string error = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 23,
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
            // Reached only after success, so failures leave data as it was.
            data = data.Skip(boolean.Length).ToList();
            return true;
        }
    }
}

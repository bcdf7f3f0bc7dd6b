/*
 * Holds one boolean value and converts it to and from bytes. GetBytes and Parse handle only the
 * single content byte. UniversalGetBytes and UniversalParse add or check a universal primitive tag
 * 1 around that byte through ASN_1.BER. UniversalParse decodes the element at the front of the
 * caller's list, checks its identifier, hands its content to Parse and then drops the element from
 * the list. Failures return false and extend the message text, which serves as a path to the field
 * that failed.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Тип Boolean
    /// </summary>
    public class MmsBoolean
    {
        public bool Value { get; set; } // Данные

        public MmsBoolean() { }

        public MmsBoolean(bool val)
        {
            Value = val;
        }

        public MmsBoolean(byte val) 
        {
            // Convert.ToBoolean on a byte gives true for any nonzero value: 0x00 is false, while
            // 0x01 and 0xFF are both true.
            Value = Convert.ToBoolean(val);
        }

        /// <summary>
        /// Записываем параметры в бинарный вид
        /// </summary>
        public List<byte> GetBytes()
        {
            List<byte> result = new List<byte>();

            // True is written as 0x01 and false as 0x00, always exactly one content byte.
            result.Add(Convert.ToByte(Value));

            return result;
        }

        /// <summary>
        /// Записываем параметры в бинарный вид с типом Boolean
        /// </summary>
        public List<byte> UniversalGetBytes()
        {
            ASN_1.BER berBoolean = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.Universal, ASN_1.Asn1BerType.Primitive, 1, GetBytes());

            return berBoolean.GetBytes();
        }

        /// <summary>
        /// Парсим данные из бинарного вида
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            if (data.Count < 1)
            {
                message = string.Format("{0}: длина параметра не может быть меньше 1", message);
                return false;
            }

            // Only the last content byte is read, so content 00 01 yields true and content 01 00
            // yields false.
            Value = Convert.ToBoolean(data.Last());

            return true;
        }

        /// <summary>
        /// Парсим данные из бинарного вида с типом Boolean
        /// </summary>
        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Boolean", message);

            ASN_1.BER berBoolean = new ASN_1.BER(data);

            if (berBoolean.InvalidStructure)
            {
                bool result = false;

                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return result;
            }

            string msg = ASN_1.BER.CompareIdentifier(ASN_1.Asn1BerClassOfTag.Universal,
                                                        ASN_1.Asn1BerType.Primitive,
                                                        1,
                                                        berBoolean.Identifier.Class,
                                                        berBoolean.Identifier.Type,
                                                        berBoolean.Identifier.TagNumber);
            // CompareIdentifier returns an empty string when class, form and tag number all match;
            // any other text is appended to message as the error.
            if (msg == string.Empty)
            {
                List<byte> subData = berBoolean.Data;

                if (!Parse(ref message, ref subData))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, msg);
                return false;
            }

            // Removes berBoolean.Length bytes from the front of the caller's list so the caller
            // continues after this element. data is reassigned only here, after the content has
            // parsed.
            data = data.Skip(berBoolean.Length).ToList();

            return true;
        }
    }
}

/*
 * Holds a string stored as UTF-8 bytes, and Parse limits the content to 255 bytes. The plain
 * GetBytes and Parse work on raw content. UniversalGetBytes and UniversalParse add or check a
 * universal primitive tag 26 through ASN_1.BER. UniversalParse decodes one element from the front
 * of the caller's list, checks its identifier, parses the content and then removes the element. On
 * failure it returns false and appends the reason to the message path.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Строковая переменная
    /// </summary>
    public class MmsString
    {
        public string Value { get; set; } // Данные

        public MmsString() { }

        public MmsString(string value)
        {
            Value = value;
        }

        public MmsString(List<byte> value)
        {
            // Decodes the whole list as UTF-8; Encoding.UTF8 replaces invalid byte sequences with
            // replacement characters rather than throwing.
            Value = Encoding.UTF8.GetString(value.ToArray(), 0, value.Count);
        }

        /// <summary>
        /// Записываем данные в бинарный вид
        /// </summary>
        public List<byte> GetBytes()
        {
            // Value must be non-null here, because the parameterless constructor leaves it null
            // and Encoding.GetBytes rejects a null string. For example, "Ab" gives 41 62.
            return Encoding.UTF8.GetBytes(Value).ToList();
        }

        /// <summary>
        /// Записываем данные в бинарный вид с типом VisibleString
        /// </summary>
        public List<byte> UniversalGetBytes()
        {
            ASN_1.BER berVisibleString = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.Universal, ASN_1.Asn1BerType.Primitive, 26, GetBytes());

            return berVisibleString.GetBytes();
        }

        /// <summary>
        /// Парсим данные из бинарного вида
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            // The limit counts bytes, not characters, so 128 two-byte Cyrillic letters (256 bytes)
            // are rejected. Empty content passes and yields "".
            if (data.Count > 255)
            {
                message = string.Format("{0}: размер MmsString превышает допустимое значений - {1}",
                                        message,
                                        255);
                return false;
            }

            Value = Encoding.UTF8.GetString(data.ToArray(), 0, data.Count);

            // Empties the list to mark all content as consumed. When called from UniversalParse,
            // this affects only the local subData, not the caller's list.
            data = data.Skip(data.Count).ToList();

            return true;
        }

        /// <summary>
        /// Парсим данные из бинарного вида с типом VisibleString
        /// </summary>
        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->MmsString", message);

            ASN_1.BER berStringBer = new ASN_1.BER(data);

            if (berStringBer.InvalidStructure)
            {
                bool result = false;

                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return result;
            }

            string msg = ASN_1.BER.CompareIdentifier(ASN_1.Asn1BerClassOfTag.Universal,
                                                        ASN_1.Asn1BerType.Primitive,
                                                        26,
                                                        berStringBer.Identifier.Class,
                                                        berStringBer.Identifier.Type,
                                                        berStringBer.Identifier.TagNumber);
            // A mismatch in class, form or tag 26 skips Parse and returns CompareIdentifier's text
            // as the error.
            if (msg == string.Empty)
            {
                List<byte> subData = berStringBer.Data;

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

            // Advances the caller's list by the element's Length, and only after the content has
            // parsed successfully.
            data = data.Skip(berStringBer.Length).ToList();

            return true;
        }
    }
}

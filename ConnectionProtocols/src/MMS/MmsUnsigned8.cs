using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Беззнаковое 8 битное число
    /// </summary>
    public class MmsUnsigned8
    {
        public byte Value { get; set; } // Данные

        public MmsUnsigned8() { }

        public MmsUnsigned8(byte val)
        {
            Value = val;
        }

        /// <summary>
        /// Записываем данные в бинарный вид
        /// </summary>
        public List<byte> GetBytes()
        {
            List<byte> result = new List<byte>();

            // One byte, with a leading zero byte when the high bit is set.
            if (Value >= 0x80)
            {
                result.Add(0);
            }
            result.Add(Value);

            return result;
        }

        /// <summary>
        /// Записываем данные в бинарный вид с типом Integer
        /// </summary>
        public List<byte> UniversalGetBytes()
        {
            // Written with the universal INTEGER tag 2, the same as the 32-bit types.
            ASN_1.BER berUnsigned8 = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.Universal, ASN_1.Asn1BerType.Primitive, 2, GetBytes());

            return berUnsigned8.GetBytes();
        }

        /// <summary>
        /// Парсим данные из бинарного вида
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            // One content byte is accepted, or two when a 0x00 prefix precedes
            // a value of 128 or more.
            if (data.Count < 1)
            {
                message = string.Format("{0}: длина параметра не может быть меньше 1", message);
                return false;
            }
            else if (data.Count > 2 || (data.Count == 2 && (data[0] != 0 || data[1] < 0x80)))
            {
                message = string.Format("{0}: длина параметра не может быть больше 1", message);
                return false;
            }

            Value = data.Last();

            return true;
        }

        /// <summary>
        /// Парсим данные из бинарного вида с типом Integer
        /// </summary>
        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            // The path segment reads Unsigned32 here too, though the value is eight bits.
            message = string.Format("{0}->Unsigned32", message);

            ASN_1.BER berUnsigned8 = new ASN_1.BER(data);

            if (berUnsigned8.InvalidStructure)
            {
                bool result = false;

                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return result;
            }

            string msg = ASN_1.BER.CompareIdentifier(ASN_1.Asn1BerClassOfTag.Universal,
                                                        ASN_1.Asn1BerType.Primitive,
                                                        2,
                                                        berUnsigned8.Identifier.Class,
                                                        berUnsigned8.Identifier.Type,
                                                        berUnsigned8.Identifier.TagNumber);
            if (msg == string.Empty)
            {
                List<byte> subData = berUnsigned8.Data;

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

            // Drops the full element from the caller's buffer after a successful parse.
            data = data.Skip(berUnsigned8.Length).ToList();

            return true;
        }
    }
}

/*
 * Holds an unsigned 32-bit value and writes it as a universal INTEGER (tag 2) with big-endian
 * content and leading zero bytes removed. Parse reads one to four content bytes back into the
 * value. UniversalGetBytes and UniversalParse wrap and unwrap that content through ASN_1.BER, and
 * UniversalParse removes the decoded element from the front of the caller's list once its content
 * parses.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>
    ///  Целое 32 битное число
    /// </summary>
    public class MmsUnsigned32
    {
        public uint Value { get; set; } // Данные

        public MmsUnsigned32() { }

        public MmsUnsigned32(uint val)
        {
            Value = val;
        }

        /// <summary>
        /// Записываем данные в бинарный вид
        /// </summary>
        public List<byte> GetBytes()
        {
            // Переворачиваем
            List<byte> result = BitConverter.GetBytes(Value).Reverse().ToList();

            // Удаляем лишние байты
            int offset = 0;
            // Skips leading zero bytes but stops before the last byte, so zero still writes the
            // single byte 00. For example, 300 becomes 00 00 01 2C and then 01 2C. The value
            // 0x80000000 stays 80 00 00 00, because no zero byte is added in front of a set top
            // bit.
            for (offset = 0; offset < result.Count - 1; offset++)
            {
                if (result[offset] != 0)
                {
                    break;
                }
            }

            return result.Skip(offset).ToList();
        }

        /// <summary>
        /// Записываем данные в бинарный вид с типом Integer
        /// </summary>
        public List<byte> UniversalGetBytes()
        {
            ASN_1.BER berUnsigned32 = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.Universal, ASN_1.Asn1BerType.Primitive, 2, GetBytes());

            return berUnsigned32.GetBytes();
        }

        /// <summary>
        /// Парсим данные из бинарного вида
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            // Empty content and content over four bytes are both rejected, so five bytes such as
            // 00 FF FF FF FF fail here.
            if (data.Count < 1)
            {
                message = string.Format("{0}: длина параметра не может быть меньше 1", message);
                return false;
            }
            else if (data.Count > 4)
            {
                message = string.Format("{0}: длина параметра не может быть больше 4", message);
                return false;
            }

            // Shorter content is padded with zero bytes on the high side and never sign-extended.
            // A single byte 80 therefore reads as 128, and FF FF reads as 65535.
            if (data.Count < 4)
            {
                List<byte> tempData = new List<byte>();

                // Если длина не 4 - дополняем старшие байты
                for (int i = 0; i < 4 - data.Count; i++)
                {
                    tempData.Add(0);
                }

                tempData.AddRange(data);

                // Reversing turns the big-endian content into little-endian order: padded 00 00 01
                // 2C becomes 2C 01 00 00 and reads as 300 on a little-endian machine.
                Value = BitConverter.ToUInt32(tempData.ToArray().Reverse().ToArray(), 0);
            }
            else
            {
                Value = BitConverter.ToUInt32(data.ToArray().Reverse().ToArray(), 0);
            }


            return true;
        }


        /// <summary>
        /// Парсим данные из бинарного вида с типом Integer
        /// </summary>
        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            // The path label is Unsigned32 and the expected tag is 2, the same tag MmsInteger32
            // checks. The two types differ only in how the content bytes are read.
            message = string.Format("{0}->Unsigned32", message);

            ASN_1.BER berUnsigned32 = new ASN_1.BER(data);

            if (berUnsigned32.InvalidStructure)
            {
                bool result = false;

                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return result;
            }

            // The identifier must be universal, primitive and tag 2. Any difference returns
            // CompareIdentifier's text as the error without reading the content.
            string msg = ASN_1.BER.CompareIdentifier(ASN_1.Asn1BerClassOfTag.Universal,
                                                        ASN_1.Asn1BerType.Primitive,
                                                        2,
                                                        berUnsigned32.Identifier.Class,
                                                        berUnsigned32.Identifier.Type,
                                                        berUnsigned32.Identifier.TagNumber);
            if (msg == string.Empty)
            {
                List<byte> subData = berUnsigned32.Data;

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

            // Advances the caller's list past the element only after success. On every failure
            // path, data is not reassigned.
            data = data.Skip(berUnsigned32.Length).ToList();

            return true;
        }
    }
}

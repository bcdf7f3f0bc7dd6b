using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>
    ///  Целое 32 битное число
    /// </summary>
    public class MmsInteger32
    {
        public int Value { get; set; } // Данные

        public MmsInteger32() { }

        public MmsInteger32(int val)
        {
            Value = val;
        }

        /// <summary>
        /// Записываем данные в бинарный вид
        /// </summary>
        public List<byte> GetBytes()
        {
            // Переворачиваем
            List < byte > result = BitConverter.GetBytes(Value).Reverse().ToList();

            // Удаляем лишние байты
            int offset = 0;
            // Strips leading zero bytes but stops before the last, so zero encodes as one byte
            // 0x00, and keeps a zero byte that precedes a byte with its top bit set.
            // Example: 300 becomes 00 00 01 2C, then 01 2C.
            for (offset = 0; offset < result.Count - 1; offset++)
            {
                if (result[offset] != 0 || (result[offset + 1] & 0x80) != 0)
                {
                    break;
                }
            }

            // Negative values keep all four bytes because their top byte is 0xFF, never zero.
            return result.Skip(offset).ToList();
        }

        /// <summary>
        /// Записываем данные в бинарный вид с типом Integer
        /// </summary>
        public List<byte> UniversalGetBytes()
        {
            // Tag 2 is the universal INTEGER tag.
            ASN_1.BER berInteger32 = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.Universal, ASN_1.Asn1BerType.Primitive, 2, GetBytes());

            return berInteger32.GetBytes();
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
            else if (data.Count > 4)
            {
                message = string.Format("{0}: длина параметра не может быть больше 4", message);
                return false;
            }

            // Short input is sign-extended into the high bytes: a single byte FF
            // reads as -1.
            if (data.Count < 4)
            {
                List<byte> tempData = new List<byte>();

                // Если длина не 4 - дополняем старшие байты
                for (int i = 0; i < 4 - data.Count; i++)
                {
                    tempData.Add((byte)((data[0] & 0x80) != 0 ? 0xFF : 0));
                }

                tempData.AddRange(data);

                // Bytes arrive big-endian; reversing suits BitConverter only on little-endian
                // hosts.
                Value = BitConverter.ToInt32(tempData.ToArray().Reverse().ToArray(), 0);
            }
            else
            {
                Value = BitConverter.ToInt32(data.ToArray().Reverse().ToArray(), 0);
            }
            

            return true;
        }


        /// <summary>
        /// Парсим данные из бинарного вида с типом Integer
        /// </summary>
        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            // The path segment says Unsigned32 even for this signed type, so error text cannot
            // tell them apart.
            message = string.Format("{0}->Unsigned32", message);

            ASN_1.BER berInteger32 = new ASN_1.BER(data);

            if (berInteger32.InvalidStructure)
            {
                bool result = false;

                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return result;
            }

            string msg = ASN_1.BER.CompareIdentifier(ASN_1.Asn1BerClassOfTag.Universal,
                                                        ASN_1.Asn1BerType.Primitive,
                                                        2,
                                                        berInteger32.Identifier.Class,
                                                        berInteger32.Identifier.Type,
                                                        berInteger32.Identifier.TagNumber);
            if (msg == string.Empty)
            {
                List<byte> subData = berInteger32.Data;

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

            // Consumes the whole element from the caller's buffer only when the value parsed.
            data = data.Skip(berInteger32.Length).ToList();

            return true;
        }
    }
}

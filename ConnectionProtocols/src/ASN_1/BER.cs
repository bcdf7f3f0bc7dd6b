/*
 * Decodes and encodes single BER tag-length-value elements. The list constructor parses an
 * identifier with IdentifierType, then a short- or long-form length, and slices out the content.
 * On truncated input it sets InvalidStructure and returns early, leaving Data null. The other
 * constructors build an element from parts; the numeric ones store the value as minimal big-endian
 * bytes. GetBytes writes identifier, length and content back out, GetValueInt/GetValueUInt read
 * the content back as numbers, and CompareIdentifier reports the first mismatch between an
 * expected and an actual identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.ASN_1
{
    public class BER : ASN_1
    {
        public bool InvalidStructure { get; set; }
        public IdentifierType Identifier { get; set; }
        public List<byte> Data { get; set; }
        /// <summary>
        /// Total bytes the parsed element occupies (identifier plus length octets plus content);
        /// only the parsing constructor sets it, so built elements report 0.
        /// </summary>
        public int Length { get; set; }

        public BER(List<byte> data)
        {
            if (data?.Count == 0)
            {
                InvalidStructure = true;
                return;
            }
            Identifier = new IdentifierType(data);
            var afterIdentifier = data.Skip(Identifier.Length).ToList();
            if (afterIdentifier?.Count == 0)
            {
                InvalidStructure = true;
                return;
            }
            int length = 0;
            int dataLength = 0;
            // Bit 8 clear means short form: this single byte is the content length, 0 to 127.
            if ((afterIdentifier.First() & 128) == 0)
            {
                length = 1;
                dataLength = afterIdentifier.First();
            }
            else
            {
                // Long form: the low seven bits count the length octets that follow, so 0x82 means
                // two.
                length = afterIdentifier.First() & 127;
                // Needs the count byte plus that many octets; fewer means the length field itself
                // is cut off.
                if (length >= afterIdentifier.Count)
                {
                    InvalidStructure = true;
                    return;
                }

                for (int i = 0; i < length; i++)
                {
                    // Accumulates big-endian: [0x82, 0x01, 0x2C] gives (0x01 << 8) + 0x2C = 300.
                    dataLength = (dataLength << 8) + afterIdentifier[i + 1];
                }

                // Adds the initial byte, so length becomes the full size of the length field (3 in
                // the example above); a lone 0x80 yields 1 and empty content.
                length++;
            }

            // Rejects content shorter than declared; bytes past the declared content are left out
            // of Data, and Length marks where they begin.
            if (afterIdentifier.Count - length < dataLength)
            {
                InvalidStructure = true;
                return;
            }
            Data = afterIdentifier.Skip(length).Take(dataLength).ToList();
            Length = Identifier.Length + length + dataLength;
        }

        /// <summary>
        /// Builds from parts without computing Length; the list reference is stored as given.
        /// </summary>
        public BER(Asn1BerClassOfTag classOfTag, Asn1BerType type, int tagNumber, List<byte> data)
        {
            Identifier = new IdentifierType(classOfTag, type, tagNumber);
            Data = data;
        }

        public BER(Asn1BerClassOfTag classOfTag, Asn1BerType type, int tagNumber, int data) : this(classOfTag, type, tagNumber, data, 1)
        {

        }

        /// <summary>
        /// Reverses BitConverter's bytes to get big-endian order on little-endian hosts, then
        /// strips leading zero bytes while keeping at least minBytes.
        /// </summary>
        public BER(Asn1BerClassOfTag classOfTag, Asn1BerType type, int tagNumber, long data, int minBytes)
        {
            Identifier = new IdentifierType(classOfTag, type, tagNumber);
            Data = BitConverter.GetBytes(data).Reverse().ToList();
            byte j = 0;
            for (int i = 0; i < Data.Count; i++)
            {
                if (Data[i] != 0)
                    break;
                j++;
            }
            // For 300, six of the eight bytes are leading zeros, leaving [0x01, 0x2C]; for 0 all
            // eight are zero, so Count - minBytes keeps [0x00]; negative values keep all eight
            // bytes because they lead with 0xFF.
            Data = Data.Skip(Data.Count - j >= minBytes ? j : Data.Count - minBytes).ToList();
        }

        /// <summary>
        /// Left-pads the content with zeros to four bytes and reverses it for BitConverter, so
        /// [0x01, 0x2C] reads as 300. Short content is zero-extended, so [0xFF] gives 255; with
        /// more than four bytes, only the last four take part.
        /// </summary>
        public int GetValueInt()
        {
            if (Data.Count < 4)
            {
                List<byte> paddedData = new List<byte>();
                for (int i = 0; i < 4 - Data.Count; i++)
                {
                    paddedData.Add(0);
                }
                paddedData.AddRange(Data);
                return BitConverter.ToInt32(paddedData.ToArray().Reverse().ToArray(), 0);
            }
            return BitConverter.ToInt32(Data.ToArray().Reverse().ToArray(), 0);
        }

        /// <summary>
        /// Same padding and byte order as GetValueInt, read as unsigned.
        /// </summary>
        public uint GetValueUInt()
        {
            if (Data.Count < 4)
            {
                List<byte> paddedData = new List<byte>();
                for (int i = 0; i < 4 - Data.Count; i++)
                {
                    paddedData.Add(0);
                }
                paddedData.AddRange(Data);
                return BitConverter.ToUInt32(paddedData.ToArray().Reverse().ToArray(), 0);
            }
            return BitConverter.ToUInt32(Data.ToArray().Reverse().ToArray(), 0);
        }

        /// <summary>
        /// Emits the identifier, then the length (short form below 128, otherwise 0x8n followed by
        /// n big-endian length bytes), then the content.
        /// </summary>
        public List<byte> GetBytes()
        {
            List<byte> result = new List<byte>();

            result.AddRange(Identifier.GetBytes());

            uint dataLenght = (uint)Data.Count;

            if (dataLenght < 128)
            {
                result.Add((byte)dataLenght);
            }
            else if (dataLenght < 0x100)
            {
                result.Add(0x81);
                result.Add((byte)dataLenght);
            }
            else if (dataLenght < 0x8000)
            {
                result.Add(0x82);
                // Two bytes: 300 becomes 0x82 0x01 0x2C.
                result.AddRange(BitConverter.GetBytes((ushort)dataLenght).Reverse().ToList());
            }
            else if (dataLenght < 0x800000)
            {
                result.Add(0x83);
                // Takes the three low bytes of the little-endian value before reversing, giving
                // three big-endian bytes.
                result.AddRange(BitConverter.GetBytes(dataLenght).Take(3).Reverse().ToList());
            }
            else if (dataLenght < 0x80000000)
            {
                result.Add(0x84);
                result.AddRange(BitConverter.GetBytes(dataLenght).Reverse().ToList());
            }

            result.AddRange(Data);

            return result;
        }

        /// <summary>
        /// Returns an empty string when the identifiers match; otherwise it returns a message
        /// naming the first differing part, checked in the order class, type, tag.
        /// </summary>
        public static string CompareIdentifier(Asn1BerClassOfTag classOfTag, Asn1BerType type, int tagNumber, Asn1BerClassOfTag classOfTag2, Asn1BerType type2, int tagNumber2)
        {
            if (classOfTag != classOfTag2)
            {
                return string.Format("ASN.1 (Ожидался класс {0}, а получен {1})", classOfTag, classOfTag2);
            }
            if (type != type2)
            {
                return string.Format("ASN.1 (Ожидался тип {0}, а получен {1})", type, type2);
            }
            // An expected tag of int.MaxValue turns off the tag check; the overload below uses it
            // to compare class and type only.
            if (tagNumber != int.MaxValue && tagNumber != tagNumber2)
            {
                return string.Format("ASN.1 (Ожидался тэг {0}, а получен {1})", tagNumber, tagNumber2);
            }
            return string.Empty;
        }

        public static string CompareIdentifier(Asn1BerClassOfTag classOfTag, Asn1BerType type, Asn1BerClassOfTag classOfTag2, Asn1BerType type2)
        {
            return CompareIdentifier(classOfTag, type, int.MaxValue, classOfTag2, type2, int.MaxValue);
        }
    }
}

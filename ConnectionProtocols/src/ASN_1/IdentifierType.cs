/*
 * Holds and converts a BER identifier: class, primitive/constructed flag and tag number. The list
 * constructor parses the leading bytes and records in Length how many it consumed, which BER uses
 * to find the length field. The field constructor only stores values, and GetBytes encodes them in
 * low- or high-tag-number form.
 */
using System.Collections.Generic;

namespace Connection.Protocols.ASN_1
{
    public class IdentifierType
    {
        public Asn1BerClassOfTag Class { get; set; }
        public Asn1BerType Type { get; set; }
        public Asn1BerUniversalTag UniversalTag { get; set; }
        public int TagNumber { get; set; }
        /// <summary>
        /// Bytes the identifier occupies when parsed; the field constructor leaves it 0.
        /// </summary>
        public byte Length { get; set; }

        public IdentifierType(Asn1BerClassOfTag classOfTag, Asn1BerType type, int tagNumber)
        {
            Class = classOfTag;
            Type = type;
            TagNumber = tagNumber;
        }

        public IdentifierType(List<byte> data)
        {
            byte index = 0;
            // Bits 8-7 hold the class, bit 6 the constructed flag, and bits 5-1 the tag or the
            // high-tag marker.
            Class = (Asn1BerClassOfTag)((data[index] >> 6) & 0x03);
            Type = (Asn1BerType)((data[index] >> 5) & 0x01);
            UniversalTag = (Asn1BerUniversalTag)(data[index] & 0x1F);

            // High-tag form: each following octet carries seven tag bits, most significant first,
            // so subsequent octets 0x81 0x01 give (1 << 7) + 1 = 129 with Length 3. If no octet
            // marks itself last, parsing stops at the end of data.
            if (UniversalTag == Asn1BerUniversalTag.ReservedForAddendaToThisRecommendation)
            {
                for (int i = 1; i < data.Count; i++)
                {
                    index++;
                    IdentifierSubsequentOctet subsequentOctet = new IdentifierSubsequentOctet(data[index]);
                    TagNumber = (TagNumber << 7) + subsequentOctet.TagNumber;
                    if (subsequentOctet.Last)
                        break;
                }
            }
            else
            {
                // Low-tag form: the tag is the five low bits, and the identifier is one byte.
                TagNumber = (byte)UniversalTag;
            }
            Length = (byte)(index + 1);
        }

        public List<byte> GetBytes()
        {
            List<byte> result = new List<byte>();

            byte b = 0;

            b += (byte)(((byte)Class & 0x03) << 6);
            b += (byte)(((byte)Type & 0x01) << 5);
            // Tags of 31 and above put 31 in the low bits and follow with 7-bit groups, most
            // significant first, bit 8 set on all but the last.
            if (TagNumber < 0x1F)
            {
                b += (byte)TagNumber;
                result.Add(b);
            }
            else
            {
                b += 0x1F;
                result.Add(b);

                List<byte> subsequentOctet = new List<byte>();
                int tagNumber = TagNumber;
                bool last = true;
                do
                {
                    // Fills from the least significant seven bits, inserting each octet in front;
                    // only the first octet produced is flagged last. For 129, 0x01 comes first,
                    // then 0x81 goes in front of it, giving [0x81, 0x01].
                    subsequentOctet.Insert(0, new IdentifierSubsequentOctet(last, (byte)(tagNumber & 0x7F)).GetByte());
                    tagNumber >>= 7;
                    last = false;
                }
                while (tagNumber > 0);
                result.AddRange(subsequentOctet);
            }

            return result;
        }
    }
}

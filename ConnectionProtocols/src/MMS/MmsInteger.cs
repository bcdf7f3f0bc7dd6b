/*
 * Holds a signed 32-bit value and encodes it as a universal primitive BER element with tag 2,
 * whose contents are the shortest two's-complement big-endian form. Parse accepts 1 to 4 content
 * bytes and sign-extends them to 4 before converting, so it reads back every value GetBytes
 * writes. UniversalParse checks the element at the front of data, passes its contents to Parse and
 * then drops the element from data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    public class MmsInteger
    {
        public int Value { get; set; }

        public MmsInteger() { }
        public MmsInteger(int val) { Value = val; }

        /// <summary>
        /// Big-endian two's-complement bytes with leading 0x00 bytes removed unless the next byte has
        /// its top bit set (200 gives 00 C8); 300 gives 01 2C, and
        /// 0 gives a single 00. Negative values keep all 4 bytes, because their top byte is never
        /// zero.
        /// </summary>
        public List<byte> GetBytes()
        {
            // On a little-endian machine, reversing BitConverter's output puts the most
            // significant byte first.
            List<byte> reversedBytes = BitConverter.GetBytes(Value).Reverse().ToList();
            int pos = 0;
            // The bound stops one byte short of the end, so at least one byte always remains and
            // pos is at most 3.
            for (pos = 0; pos < reversedBytes.Count - 1; pos++)
            {
                // A 0x00 is kept when the next byte has its top bit set, because without it the
                // remaining bytes would read as a negative number.
                if (reversedBytes[pos] != 0 || (reversedBytes[pos + 1] & 0x80) != 0)
                    break;
            }
            return reversedBytes.Skip(pos).ToList();
        }
        public List<byte> UniversalGetBytes()
        {
            BER boolean = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 2, GetBytes());
            return boolean.GetBytes();
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            if (data.Count < 1)
            {
                message = string.Format("{0}: длина параметра не может быть меньше 1", message);
                return false;
            }
            // Contents longer than 4 bytes would not fit an int.
            if (data.Count > 4)
            {
                message = string.Format("{0}: длина параметра не может быть больше 4", message);
                return false;
            }
            // Shorter inputs are sign-extended to 4 bytes before conversion, so 01 2C
            // becomes 00 00 01 2C, which is 300.
            if (data.Count < 4)
            {
                List<byte> k = new List<byte>();
                for (int i = 0; i < 4 - data.Count; i++)
                    k.Add((data[0] & 0x80) != 0 ? (byte)0xFF : (byte)0x00);
                k.AddRange(data);
                // Reversing back to little-endian order lets BitConverter read the big-endian
                // bytes.
                Value = BitConverter.ToInt32(k.ToArray().Reverse().ToArray(), 0);
            }
            else
                Value = BitConverter.ToInt32(data.ToArray().Reverse().ToArray(), 0);
            return true;
        }
        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            // The path segment added here is the same one MmsUInteger adds, so errors from the two
            // read alike.
            message = string.Format("{0}->Unsigned32", message);

            BER boolean = new BER(data);
            if (boolean.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            else
            {
                // Checks tag number 2 along with class and form.
                string error = BER.CompareIdentifier(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, 2,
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
            // Runs only after success; failures leave data untouched.
            data = data.Skip(boolean.Length).ToList();
            return true;
        }
    }
}

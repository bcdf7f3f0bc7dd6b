/*
 * Holds an unsigned 32-bit value and encodes it as a universal primitive BER element with tag 2,
 * whose contents are its big-endian bytes with leading zeros removed. Parse zero-pads 1 to 4
 * content bytes back to 4 before converting. UniversalParse checks the element at the front of
 * data, passes its contents to Parse and then drops the element from data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    public class MmsUInteger
    {
        public uint Value { get; set; }

        public MmsUInteger() { }
        public MmsUInteger(uint val) { Value = val; }

        public List<byte> GetBytes()
        {
            // On a little-endian machine, reversing BitConverter's output puts the most
            // significant byte first.
            List<byte> reversedBytes = BitConverter.GetBytes(Value).Reverse().ToList();
            int pos = 0;
            // Stops one byte short of the end, so 0 still gives a single 00.
            for (pos = 0; pos < reversedBytes.Count - 1; pos++)
            {
                // Only the zero test applies, with no sign rule, so 200 gives the single byte C8,
                // while MmsInteger gives 00 C8 for the same number.
                if (reversedBytes[pos] != 0)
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
            // Contents longer than 4 bytes are refused even when they start with 00.
            if (data.Count > 4)
            {
                message = string.Format("{0}: длина параметра не может быть больше 4", message);
                return false;
            }
            if (data.Count < 4)
            {
                List<byte> k = new List<byte>();
                // The padding is always zero, so C8 becomes 00 00 00 C8, which is 200.
                for (int i = 0; i < 4 - data.Count; i++)
                    k.Add(0x00);
                k.AddRange(data);
                // Reversing back to little-endian order lets BitConverter read the big-endian
                // bytes.
                Value = BitConverter.ToUInt32(k.ToArray().Reverse().ToArray(), 0);
            }
            else
                Value = BitConverter.ToUInt32(data.ToArray().Reverse().ToArray(), 0);
            return true;
        }
        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Unsigned32", message);

            BER boolean = new BER(data);
            if (boolean.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            else
            {
                // Tag 2 is checked together with class and form.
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
            // Only a successful parse advances data.
            data = data.Skip(boolean.Length).ToList();
            return true;
        }
    }
}

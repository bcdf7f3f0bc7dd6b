/*
 * Carries a double but puts it on the wire in single precision: the contents are 0x08 followed by
 * the four big-endian bytes of the float, wrapped in a universal primitive BER element with tag 2.
 * UniversalParse checks the identifier, passes the contents to Parse, which requires exactly that
 * 5-byte layout, and then removes the element from data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    public class MmsFloatingPoint
    {
        public double Value { get; set; }

        public MmsFloatingPoint() { }
        public MmsFloatingPoint(double val) { Value = val; }

        /// <summary>
        /// Writes a leading 0x08, then the value as a 4-byte big-endian single-precision number,
        /// the same 5-byte layout that Parse expects.
        /// </summary>
        public List<byte> GetBytes()
        {
            // The cast to float drops precision, so 0.1 comes back from Parse as about
            // 0.10000000149. On a little-endian machine, reversing BitConverter's output gives
            // big-endian order, so 1.0 gives 3F 80 00 00.
            List<byte> reversedBytes = BitConverter.GetBytes((float)Value).Reverse().ToList();
            // With the prefix, 1.0 becomes 08 3F 80 00 00.
            reversedBytes.Insert(0, 8);
            return reversedBytes;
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
            // Contents must be exactly 5 bytes with 0x08 first; anything else fails before Value
            // is touched.
            if (data.Count != 5)
            {
                message = string.Format("{0}: длина параметра не может быть отличной от 5", message);
                return false;
            }
            if (data[0] != 8)
            {
                message = string.Format("{0}: первый байт должен быть равено 0x08", message);
                return false;
            }
            // Drops the 0x08, then reverses the four bytes back to the order BitConverter reads,
            // so 08 3F 80 00 00 gives 1.0. Unlike the raw-byte types, this Parse leaves data as
            // given; UniversalParse advances the outer list.
            Value = BitConverter.ToSingle(data.Skip(1).ToArray().Reverse().ToArray(), 0);
            return true;
        }
        public bool UniversalParse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->FloatingPoint", message);

            BER boolean = new BER(data);
            if (boolean.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            else
            {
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
            // Runs only after a successful parse; failures leave data as it was.
            data = data.Skip(boolean.Length).ToList();
            return true;
        }
    }
}

/*
 * Builds a BER BIT STRING body from a bit count and the indexes of the set bits, where index 0 is
 * the most significant bit of the first octet.
 */
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.ASN_1
{
    public static class BerStatic
    {
        public static List<byte> BitString(int length, List<byte> bits)
        {
            List<byte> outbytes = new List<byte>();
            // The first output byte is the number of unused trailing bits: for length 10, (8 - 2)
            // % 8 = 6, and two octets follow.
            byte tmpByte = (byte)((8 - length % 8) % 8);
            int octets = tmpByte > 0 ? length / 8 + 1 : length / 8;

            outbytes.Add(tmpByte);

            for (int i = 0; i < octets; i++)
            {
                tmpByte = 0;
                List<byte> b = bits.Where(v => v >= 8 * i && v < 8 * (i + 1)).ToList();
                foreach (byte val in b)
                {
                    // Index val maps to position 7 - (val mod 8) within its octet, so bits [0, 9]
                    // with length 10 give 0x06 0x80 0x40. Values are added, not OR-ed, so each
                    // index must appear once.
                    byte ofs = (byte)(7 - val);
                    if (i != 0)
                        ofs = (byte)(7 - (val % (8 * i)));
                    tmpByte += (byte)(1 << ofs);
                }
                outbytes.Add(tmpByte);
            }

            return outbytes;
        }
    }
}

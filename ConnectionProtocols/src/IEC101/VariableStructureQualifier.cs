/*
 * Splits and rebuilds a one-byte variable structure qualifier: bit 7 is the SQ flag and bits 0-6
 * are the element count. For example, 0x85 reads as SQ set with 5 elements.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class VariableStructureQualifier
    {
        public byte ElementCount { get; private set; }
        public bool SQ { get; private set; }

        public VariableStructureQualifier(byte vsq)
        {
            SQ = Convert.ToBoolean((vsq >> 7) & 0x01);
            ElementCount = (byte)(vsq & 0x7f);
        }

        public VariableStructureQualifier(bool sq, byte elementCount)
        {
            SQ = sq;
            ElementCount = elementCount;
        }

        public byte GetByte()
        {
            return (byte)(ElementCount | (SQ ? (1 << 7) : 0));
        }
    }
}

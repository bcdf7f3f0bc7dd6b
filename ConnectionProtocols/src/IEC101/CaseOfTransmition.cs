/*
 * Splits a cause-of-transmission byte into its cause code and negative flag, and packs them back
 * into one byte.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class CaseOfTransmition
    {
        public Asdu.CaseOfTransmitionEnum COT { get; private set; }
        public bool Negative { get; private set; }

        public CaseOfTransmition(byte cot)
        {
            // For example, 0x47 gives cause 7 and Negative true, and bit 7 is dropped.
            COT = (Asdu.CaseOfTransmitionEnum)(ushort)(cot & 0x3F);
            Negative = Convert.ToBoolean(cot >> 6 & 0x01);
        }

        public CaseOfTransmition(Asdu.CaseOfTransmitionEnum cot)
        {
            COT = cot;
            Negative = false;
        }

        public CaseOfTransmition(Asdu.CaseOfTransmitionEnum cot, bool negative)
        {
            COT = cot;
            Negative = negative;
        }

        public Byte GetByte()
        {
            // Bit 7 is never set, so it does not survive a decode and encode round trip.
            return (byte)((byte)((ushort)COT) | ((Negative) ? (1 << 6) : 0x00));
        }
    }
}

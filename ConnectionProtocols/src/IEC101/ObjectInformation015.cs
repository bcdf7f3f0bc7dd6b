/*
 * Decodes an integrated total from a 32-bit counter and shows it as sign and magnitude rather than
 * as two's complement.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation015 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.IntegratedTotal;
        }

        public uint Value { get; private set; }
        
        public override string ValueString
        {
            get
            {
                // Bit 31 is the sign and bits 0-30 the magnitude. So 0x80000005 shows "-5" and
                // 0x80000000 shows "0". Widening to Int64 keeps the product from overflowing.
                UInt64 val = Value & 0x7fffffffUL;
                int sign;
                if (!Convert.ToBoolean(Value & 0x80000000UL))
                {
                    sign = 1;
                }
                else
                {
                    sign = -1;
                }
                Int64 res = (Int64)val * sign;
                return res.ToString();                 
            }
        }

        public ObjectInformation015(byte typeKadr, UInt32 address, UInt32 value, byte valid, ushort cot, Timestamp timestamp)
            : base(typeKadr, address, valid, cot, timestamp)
        {
            Value = value;
        }
    }
}

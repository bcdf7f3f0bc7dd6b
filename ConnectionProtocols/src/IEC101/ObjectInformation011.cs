/*
 * Decodes a scaled measured value: a signed 16-bit integer whose displayed form is scaled by a
 * power of ten taken from the quality byte. The same byte also supplies the AV and OV flags.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation011 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.ScaledMeasuredValue;
        }

        public short Value { get; private set; }
        public override string ValueString
        {
            get 
            {
                // Bits 1 and 2 of Valid give k from 0 to 3. For example, Valid 0x04 gives k = 2,
                // so a Value of 1234 is multiplied by 10^-2. Value itself keeps the raw integer.
                short k = (short)((Valid >> 1) & 0x03);
                return (Value * Math.Pow(10, (-1 * k))).ToString();
            }
        }

        public override bool AV
        {
            get { return Convert.ToBoolean(Valid & 0x08); }
        }

        public override bool OV
        {
            get { return Convert.ToBoolean(Valid & 0x01); }
        }

        /// <summary>
        /// Uses the same order as the other quality strings, with AV before OV, and returns "ok"
        /// when no flag is set.
        /// </summary>
        public override string ValidString
        {
            get
            {
                string res = string.Empty;
                if (IV) { res += "IV"; }
                if (NT) { res += res.Length > 0 ? ", NT" : "NT"; }
                if (SB) { res += res.Length > 0 ? ", SB" : "SB"; }
                if (BL) { res += res.Length > 0 ? ", BL" : "BL"; }
                if (AV) { res += res.Length > 0 ? ", AV" : "AV"; }
                if (OV) { res += res.Length > 0 ? ", OV" : "OV"; }
                if (res.Length == 0) { res = "ok"; }
                return res;
            }
        }

        public ObjectInformation011(byte typeKadr, UInt32 address, Int16 value, byte valid, ushort cot, Timestamp timestamp)
            : base(typeKadr, address, valid, cot, timestamp)
        {
            Value = value;
        }
    }
}

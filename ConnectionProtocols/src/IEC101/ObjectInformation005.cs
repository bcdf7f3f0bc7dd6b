using System;

namespace Connection.Protocols.IEC101
{
    /// <summary>
    /// Step position held in one byte as a 7-bit two's-complement value.
    /// </summary>
    public class ObjectInformation005 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.StepPosition;
        }

        private byte Value { get; set; }
        public override string ValueString
        {
            get
            {
                // Bits 0 to 6 hold a two's-complement value, so 0x7F shows "-1" and the
                // range is -64 to 63; bit 7 is ignored here.
                return string.Format("{0}", ((Value & 0x3f) - (Value & 0x40)));
            }
        }
        public override bool OV
        {
            // Bit 0 of the quality byte.
            get { return Convert.ToBoolean(Valid & 0x01); }
        }

        public override string ValidString
        {
            get
            {
                string res = string.Empty;
                if (IV) { res += "IV"; }
                if (NT) { res += res.Length > 0 ? ", NT" : "NT"; }
                if (SB) { res += res.Length > 0 ? ", SB" : "SB"; }
                if (BL) { res += res.Length > 0 ? ", BL" : "BL"; }
                if (OV) { res += res.Length > 0 ? ", OV" : "OV"; }
                if (res.Length == 0) { res = "ok"; }
                return res;
            }
        }

        public ObjectInformation005(byte typeKadr, UInt32 address, byte value, byte valid, ushort cot, Timestamp timestamp)
            : base(typeKadr, address, valid, cot, timestamp)
        {
            Value = value;
        }
    }
}

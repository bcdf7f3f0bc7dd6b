using System;

namespace Connection.Protocols.IEC101
{
    /// <summary>
    /// Step position held in one byte as a 6-bit magnitude plus a sign bit.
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
                // Bits 0 to 5 give the magnitude and bit 6 the sign, so 0x45 shows "-5" and the
                // range is -63 to 63; bit 7 is ignored here.
                string res = string.Format("{0}", ((Value & 0x3f) * (Convert.ToBoolean(Value & 0x40) ? -1 : 1)));
                return res;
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

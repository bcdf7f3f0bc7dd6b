/*
 * Decodes a normalized measured value: a signed 16-bit number shown as its raw integer with no
 * scaling. A separate quality byte is read only for flags.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation009 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.NormalizedMeasuredValue;
        }

        private Int16 Value { get; set; }
        public override string ValueString
        {
            get { return Value.ToString(); }
        }

        /// <summary>
        /// AV is taken from bit 3 (0x08) of Valid and OV from bit 0 (0x01). Neither bit affects the
        /// displayed value.
        /// </summary>
        public override bool AV
        {
            get { return Convert.ToBoolean(Valid & 0x08); }
        }

        public override bool OV
        {
            get { return Convert.ToBoolean(Valid & 0x01); }
        }

        /// <summary>
        /// Flags appear in the fixed order IV, NT, SB, BL, AV, OV, joined by ", ". A quality byte
        /// of 0x09 with the other flags clear yields "AV, OV", and no flags yields "ok".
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

        public ObjectInformation009(byte typeKadr, UInt32 address, Int16 value, byte valid, ushort cot, Timestamp timestamp)
            : base(typeKadr, address, valid, cot, timestamp)
        {
            Value = value;
        }
    }
}

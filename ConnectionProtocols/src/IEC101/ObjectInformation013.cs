/*
 * Decodes a short floating-point measured value: the float is kept as received and shown with its
 * default ToString. A separate quality byte supplies the flag text.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation013 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.FloatMeasuredValue;
        }

        public float Value { get; private set; }
        public override string ValueString
        {
            get { return Value.ToString(); }
        }

        /// <summary>
        /// AV is bit 3 (0x08) and OV is bit 0 (0x01) of Valid. A quality byte of 0x08 with the
        /// other flags clear gives "AV".
        /// </summary>
        public override bool AV
        {
            get { return Convert.ToBoolean(Valid & 0x08); }
        }

        public override bool OV
        {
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
                if (AV) { res += res.Length > 0 ? ", AV" : "AV"; }
                if (OV) { res += res.Length > 0 ? ", OV" : "OV"; }
                if (res.Length == 0) { res = "ok"; }
                return res;
            }
        }

        /// <summary>
        /// The quality byte goes to the base and the float stays here. ObjectInformation036
        /// forwards to this constructor unchanged.
        /// </summary>
        public ObjectInformation013(byte typeKadr, UInt32 address, float value, byte valid, ushort cot, Timestamp timestamp)
            : base(typeKadr, address, valid, cot, timestamp)
        {
            Value = value;
        }
    }

}

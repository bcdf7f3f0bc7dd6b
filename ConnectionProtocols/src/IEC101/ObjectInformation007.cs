/*
 * Decodes a 32-bit bitstring object and presents it three ways: as four hex bytes, as a list of
 * single bits and as a string of binary digit groups. The constructor derives ValueBytes,
 * ValueBits and ValueBitsString from the value once. ValueString reads ValueBytes on each call.
 * The quality byte supplies only the common flags plus OV.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation007 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.BitString;
        }

        private UInt32 Value { get; set; }
        /// <summary>
        /// On a little-endian host the bytes run from most significant to least, so 0x12345678
        /// becomes 12, 34, 56, 78. ValueString indexes all four, giving "12 34 56 78".
        /// </summary>
        private List<byte> ValueBytes { get; set; }
        public override string ValueString
        {
            get
            {
                return string.Format("{0} {1} {2} {3}", 
                    Convert.ToString(ValueBytes[0], 16).ToUpper().PadLeft(2, '0'),
                    Convert.ToString(ValueBytes[1], 16).ToUpper().PadLeft(2, '0'),
                    Convert.ToString(ValueBytes[2], 16).ToUpper().PadLeft(2, '0'),
                    Convert.ToString(ValueBytes[3], 16).ToUpper().PadLeft(2, '0')
                    );
            }
        }

        /// <summary>
        /// Given that byte order, index 0 holds bit 0 of the value and index 31 holds bit 31, after
        /// the reversal at the end of the constructor.
        /// </summary>
        public List<bool> ValueBits { get; set; }
        /// <summary>
        /// Shows bits from most significant to least in space-separated groups of eight, so
        /// 0x12345678 gives "00010010 00110100 01010110 01111000".
        /// </summary>
        public string ValueBitsString { get; set; }

        public override bool OV
        {
            get { return Convert.ToBoolean(Valid & 0x01); }
        }

        /// <summary>
        /// Joins the set flags with ", " in the fixed order IV, NT, SB, BL, OV, and returns "ok"
        /// when none is set.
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
                if (OV) { res += res.Length > 0 ? ", OV" : "OV"; }
                if (res.Length == 0) { res = "ok"; }
                return res;
            }
        }

        public ObjectInformation007(byte typeKadr, UInt32 address, UInt32 value, byte valid, ushort cot, Timestamp timestamp) : base(typeKadr, address, valid, cot, timestamp)
        {
            Value = value;
            ValueBytes = BitConverter.GetBytes(Value).Reverse().ToList();
            ValueBitsString = string.Empty;
            ValueBits = new List<bool>();
            foreach (byte b in ValueBytes)
            {
                // A space goes before every group but the first, because the string is empty only
                // while the first byte is being read.
                if (ValueBitsString != string.Empty) { ValueBitsString += string.Format(" "); }
                ValueBits.Add(Convert.ToBoolean((b >> 7) & 0x01));
                ValueBitsString += string.Format("{0}", Convert.ToByte(ValueBits.Last()));
                ValueBits.Add(Convert.ToBoolean((b >> 6) & 0x01));
                ValueBitsString += string.Format("{0}", Convert.ToByte(ValueBits.Last()));
                ValueBits.Add(Convert.ToBoolean((b >> 5) & 0x01));
                ValueBitsString += string.Format("{0}", Convert.ToByte(ValueBits.Last()));
                ValueBits.Add(Convert.ToBoolean((b >> 4) & 0x01));
                ValueBitsString += string.Format("{0}", Convert.ToByte(ValueBits.Last()));
                ValueBits.Add(Convert.ToBoolean((b >> 3) & 0x01));
                ValueBitsString += string.Format("{0}", Convert.ToByte(ValueBits.Last()));
                ValueBits.Add(Convert.ToBoolean((b >> 2) & 0x01));
                ValueBitsString += string.Format("{0}", Convert.ToByte(ValueBits.Last()));
                ValueBits.Add(Convert.ToBoolean((b >> 1) & 0x01));
                ValueBitsString += string.Format("{0}", Convert.ToByte(ValueBits.Last()));
                ValueBits.Add(Convert.ToBoolean((b >> 0) & 0x01));
                ValueBitsString += string.Format("{0}", Convert.ToByte(ValueBits.Last()));
            }
            // The bits were appended from most significant to least, so reversing the list puts
            // the least significant bit at index 0.
            ValueBits.Reverse();
        }
    }
}

/*
 * Single command: bit 0 of the value byte is the state, bits 2 to 6 are the qualifier and bit 7 is
 * the select/execute flag, shown as ON or OFF with S or E.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation045 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.SingleCommand;
        }

        private byte Value { get; set; }

        public bool State
        {
            get => Convert.ToBoolean(Value & 0x01);
        }

        public byte QU
        {
            // Bits stay in place, unshifted: for example, 0x85 gives QU 4 and shows as ON (S).
            get => (byte)(Value & 0x7C);
        }

        public bool SE
        {
            get => Convert.ToBoolean(Value & 0x80);
        }

        public override string ValueString
        {
            get
            {
                return $"{(State ? "ON" : "OFF")} ({(SE ? "S" : "E")})";
            }
        }

        public ObjectInformation045(byte typeKadr, uint address, byte value, ushort cot, Timestamp timestamp) : base(typeKadr, address, value, cot, timestamp)
        {
            Value = value;
        }
    }
}

/*
 * Double command: the low two bits of the value byte are the state, bits 2 to 6 are the qualifier
 * and bit 7 is the select/execute flag. ValueString names the state as INTERMEDIATE, OFF, ON or
 * BAD and appends S or E.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation046 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.DoubleCommand;
        }

        private byte Value { get; set; }

        public byte State
        {
            get => (byte)(Value & 0x03);
        }

        public byte QU
        {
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
                string s = SE ? "S" : "E";
                // For example, 0x02 shows as ON (E) and 0x83 as BAD (S); unlike the indication
                // type, Value itself is never masked here.
                if (State == 0)
                {
                    return $"INTERMEDIATE ({s})";
                }
                else if (State == 1)
                {
                    return $"OFF ({s})";
                }
                else if (State == 2)
                {
                    return $"ON ({s})";
                }
                else if (State == 3)
                {
                    return $"BAD ({s})";
                }

                return "?";
            }
        }

        public ObjectInformation046(byte typeKadr, uint address, byte value, ushort cot, Timestamp timestamp) : base(typeKadr, address, value, cot, timestamp)
        {
            Value = value;
        }
    }
}

/*
 * Double-point indication: keeps the raw value byte, reads its low two bits as the state and shows
 * 0 to 3 as INTERMEDIATE, OFF, ON or BAD.
 */
namespace Connection.Protocols.IEC101
{
    public class ObjectInformation003 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.DoubleIndication;
        }

        private byte Value { get; set; }

        public byte State
        {
            get => (byte)(Value & 0x03);
        }

        public override string ValueString
        {
            get
            {
                // Masks the stored byte in place, so its upper bits are gone after the first read;
                // State masks the same way and is unaffected. For example, 0x81 reads as OFF.
                Value &= 0x03;
                if (Value == 0)
                {
                    return "INTERMEDIATE";
                }
                else if (Value == 1)
                {
                    return "OFF";
                }
                else if (Value == 2)
                {
                    return "ON";
                }
                else if (Value == 3)
                {
                    return "BAD";
                }

                return "?";
            }
        }

         public ObjectInformation003(byte typeKadr, uint address, byte value, ushort cot, Timestamp timestamp) : base(typeKadr, address, value, cot, timestamp)
        {
            Value = value;
        }
    }
}

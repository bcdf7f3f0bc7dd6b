/*
 * Decodes a single-indication object from one raw byte: bit 0 is the state, shown as "ON" or
 * "OFF", and the other bits are ignored here.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation001 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.SingleIndication;
        }

        private byte Value { get; set; }

        public bool State
        {
            get { return Convert.ToBoolean(Value & 0x01); }
        }
        public override string ValueString
        {
            get
            {
                switch (State)
                {
                    case false: return "OFF";
                    default: return "ON";
                }
            }
        }

        /// <summary>
        /// The same byte also goes to the base constructor, in the slot that other subclasses fill
        /// with a separate quality byte.
        /// </summary>
        public ObjectInformation001(byte typeKadr, UInt32 address, byte value, ushort cot, Timestamp timestamp) : base(typeKadr, address, value, cot, timestamp)
        {
            Value = value;
        }
    }
}

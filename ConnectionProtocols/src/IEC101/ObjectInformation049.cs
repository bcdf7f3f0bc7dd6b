/*
 * Scaled set-point command: keeps a signed 16-bit value and the qualifier byte, and the qualifier
 * byte also goes to the base as its value.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation049 : ObjectInformation
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.ScaledSetPointCommand;
        }

        private short Value { get; set; }
        private byte Quality { get; set; }

        public bool SE
        {
            get => Convert.ToBoolean(Quality & 0x80);
        }

        /// <summary>
        /// Shown as a plain decimal, so -100 reads as "-100"; the qualifier is not part of the
        /// text.
        /// </summary>
        public override string ValueString
        {
            get => Value.ToString();
        }

        public ObjectInformation049(byte typeKadr, uint address, short value, byte quality, ushort cot, Timestamp timestamp) : base(typeKadr, address, quality, cot, timestamp)
        {
            Value = value;
            Quality = quality;
        }
    }
}

/*
 * Shares ObjectInformation013's float value and flag decoding, and only the type identification
 * differs. Value, quality byte and timestamp pass straight through.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation036 : ObjectInformation013
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.FloatMeasuredValueWith56BitTimestamp;
        }

        public ObjectInformation036(byte typeKadr, UInt32 address, float value, byte valid, ushort cot,
            Timestamp timestamp)
            : base(typeKadr, address, value, valid, cot, timestamp)
        {
        }
    }
}

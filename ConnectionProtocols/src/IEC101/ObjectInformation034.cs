/*
 * Keeps ObjectInformation009's raw signed 16-bit display and flag text, overriding only the type
 * identification. The constructor forwards all arguments unchanged.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation034 : ObjectInformation009
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.NormalizedMeasuredValueWith56BitTimestamp;
        }

        public ObjectInformation034(byte typeKadr, UInt32 address, Int16 value, byte valid, ushort cot, Timestamp timestamp)
            : base(typeKadr, address, value, valid, cot, timestamp)
        {
        }
    }
}

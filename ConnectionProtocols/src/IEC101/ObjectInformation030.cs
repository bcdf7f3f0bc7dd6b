/*
 * Reuses the single-indication decoding unchanged and reports only a different type
 * identification. All constructor arguments pass straight to the base.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation030 : ObjectInformation001
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.SingleIndicationWith56BitTimestamp;
        }

        public ObjectInformation030(byte typeKadr, UInt32 address, byte value, ushort cot, Timestamp timestamp)
            : base(typeKadr, address, value, cot, timestamp)
        {
        }
    }
}

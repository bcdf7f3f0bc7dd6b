/*
 * Inherits ObjectInformation015's sign-and-magnitude counter display and reports the timestamped
 * integrated-total type, adding no decoding of its own.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation037 : ObjectInformation015
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.IntegratedTotalWith56BitTimestamp;
        }

        public ObjectInformation037(byte typeKadr, UInt32 address, UInt32 value, byte valid, ushort cot, Timestamp timestamp)
            : base(typeKadr, address, value, valid, cot, timestamp)
        {
        }
    }
}

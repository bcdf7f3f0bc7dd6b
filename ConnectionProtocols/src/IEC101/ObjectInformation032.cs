/*
 * Decodes exactly as ObjectInformation005, the 7-bit two's-complement step position, and differs
 * only in the type identification it reports.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation032 : ObjectInformation005
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.StepPositionWith56BitTimestamp;
        }

        public ObjectInformation032(byte typeKadr, UInt32 address, byte value, byte valid, ushort cot, Timestamp timestamp)
            : base(typeKadr, address, value, valid, cot, timestamp)
        {
        }
    }
}

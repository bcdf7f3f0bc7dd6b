/*
 * Reports DoubleIndicationWith56BitTimestamp while all decoding comes from ObjectInformation003.
 * The constructor forwards its arguments to it unchanged.
 */
using System;

namespace Connection.Protocols.IEC101
{
    public class ObjectInformation031 : ObjectInformation003
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.DoubleIndicationWith56BitTimestamp;
        }

        public ObjectInformation031(byte typeKadr, UInt32 address, byte value, ushort cot, Timestamp timestamp)
            : base(typeKadr, address, value, cot, timestamp)
        {
        }
    }
}

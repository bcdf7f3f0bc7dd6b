/*
 * Bit string with a 56-bit timestamp: takes its storage, display and constructor arguments from
 * ObjectInformation007 and changes only the type identification it reports.
 */
namespace Connection.Protocols.IEC101
{
    public class ObjectInformation033 : ObjectInformation007
    {
        public override Asdu.TypeIdentification GetTypeId()
        {
            return Asdu.TypeIdentification.BitStringWith56BitTimestamp;
        }

        public ObjectInformation033(byte typeKadr, uint address, uint value, byte valid, ushort cot, Timestamp timestamp) : base(typeKadr, address, value, valid, cot, timestamp)
        {
        }
    }
}

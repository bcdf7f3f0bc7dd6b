/*
 * Models one continuation octet of a high-tag-number identifier: seven tag bits plus bit 8, which
 * is set while more octets follow and clear on the last one. GetByte rebuilds the byte from the
 * two fields.
 */
namespace Connection.Protocols.ASN_1
{
    public class IdentifierSubsequentOctet
    {
        public bool Last { get; set; }
        public byte TagNumber { get; set; }

        public IdentifierSubsequentOctet(byte octet)
        {
            Last = ((octet >> 7) & 0x01) == 0x00;
            TagNumber = (byte)(octet & 0x7F);
        }

        public IdentifierSubsequentOctet(bool last, byte tagNumber)
        {
            Last = last;
            TagNumber = tagNumber;
        }

        public byte GetByte()
        {
            byte b = 0;
            b += (byte)((!Last ? 1 : 0) << 7);
            b += (byte)(TagNumber & 0x7F);
            return b;
        }
    }
}

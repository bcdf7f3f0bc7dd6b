
/*
 * Static helpers that classify raw NTP datagrams, first by size and then by the version field in
 * the first byte; AnalyzePacketType depends on AnalyzePacket reporting Full.
 */
namespace Connection.Protocols.NTP
{
    public class NtpPacket
    {
        public virtual NtpVersion VN { get; set; }
        public string VNDescription { get { return VN.ToString(); } }

        public static int AnalyzeStartPacket(byte[] data, int index)
        {
            if (data == null) return 0;
            if (data.Length == 0) return 0;

            return 0;
        }

        public static PacketResult AnalyzePacket(byte[] data)
        {
            if (data == null) return new PacketResult(AnalyzePacketResult.None, 0);
            if (data.Length == 0) return new PacketResult(AnalyzePacketResult.None, 0);

            // 48 bytes is the NTP header size, so shorter data counts as partial: 30 bytes gives
            // Part with 30, and 48 bytes gives Full with 48.
            if (data.Length < 48) return new PacketResult(AnalyzePacketResult.Part, (byte)data.Length);

            return new PacketResult(AnalyzePacketResult.Full, (byte)data.Length);
        }

        public static NtpVersion AnalyzePacketType(byte[] data)
        {
            PacketResult result = NtpPacket.AnalyzePacket(data);

            if (result.result != AnalyzePacketResult.Full) return NtpVersion.Unknown;

            // The version sits in bits 3 to 5 of the first byte, and shift binds tighter than AND,
            // so 0x23 gives 0x23 >> 3 = 4, then 4 & 7 = 4.
            var v = (NtpVersion)((byte)(data[0] >> 3 & 0x07));

            if (v == NtpVersion.V1) return NtpVersion.V1;
            if (v == NtpVersion.V2) return NtpVersion.V2;
            if (v == NtpVersion.V3) return NtpVersion.V3;
            if (v == NtpVersion.V4) return NtpVersion.V4;

            return NtpVersion.Unknown;
        }
    }
}

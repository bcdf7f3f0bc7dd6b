using Connection.Protocols;

namespace Connection
{
	/// <summary>
	/// Verdict of a protocol's AnalyzePacket on the bytes buffered so far, with a byte count: for
	/// Full and Over the size of the first frame, for Part the bytes held.
	/// </summary>
	public class PacketResult
	{
		public AnalyzePacketResult result;
		public int count;

		public PacketResult(AnalyzePacketResult result)
		{
			this.result = result;
		}

		public PacketResult(AnalyzePacketResult result, int count)
		{
			this.result = result;
			this.count = count;
		}
	}
}

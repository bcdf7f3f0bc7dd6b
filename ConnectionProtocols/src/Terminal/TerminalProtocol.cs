using System;

namespace Connection.Protocols.Terminal
{
	/// <summary>
	/// Raw terminal over a link: bytes go out as given, and every chunk the link delivers is
	/// handed on whole as one packet (there is no framing to cut).
	/// </summary>
	public class TerminalProtocol : Protocol
	{
		#region Events

		public new event EventHandler<TerminalEventArgs> Received;

		#endregion

		#region Constructors

		public TerminalProtocol(ConnectionServices.IConnectionService connService) : base(connService)
		{
		}

		#endregion

		#region Methods

		public override int FindStartPacket(byte[] data, int index)
		{
			return index;
		}

		public override PacketResult AnalyzePacket(byte[] data)
		{
			return new PacketResult(AnalyzePacketResult.Full, data.Length);
		}

		protected override void PacketReceived(byte[] data)
		{
			Received?.Invoke(this, new TerminalEventArgs(data));
		}

		public override void Stop()
		{
		}

		protected override void Disconnected()
		{
			connectionService.Close();
		}

		public void SendPacket(byte[] pack)
		{
			Send(pack);
		}

		#endregion
	}
}

/*
 * Adapts the Protocol base to Enkm frames. Framing checks go to EnkmPacket's static analyzers, and
 * each received frame is parsed into an EnkmPacket and raised through Received with a null sender
 * and empty notify text.
 */
using System;

namespace Connection.Protocols.EnkmProtocol
{
	public class EnkmProtocol : Protocol
	{
		#region Fields

		#endregion

		#region Events

		/// <summary>
		/// Declared with new, so handlers attached through a Protocol-typed reference go to the
		/// base event, not this one.
		/// </summary>
		public new event EventHandler<EnkmProtocolEventArgs> Received;

		#endregion

		#region Constructors

		public EnkmProtocol(ConnectionServices.IConnectionService connService) : base(connService)
		{
		}

		#endregion

		#region Methods

		public override int FindStartPacket(byte[] data, int index)
		{
			return EnkmPacket.AnalyzeStartPacket(data, index);
		}

		public override PacketResult AnalyzePacket(byte[] data)
		{
			return EnkmPacket.AnalyzePacket(data);
		}

		protected override void PacketReceived(byte[] data)
		{
			EnkmPacket p = new EnkmPacket(data);
			if (Received != null)
			{
				Received(null, new EnkmProtocolEventArgs(p, ""));
			}
		}

		public override void Stop()
		{
		}

		protected override void Disconnected()
		{
			connectionService.Close();
		}

		public void SendPacket(EnkmPacket pack)
		{
			Send(pack);
		}

		public byte[] ReadPacket()
		{
			return Read();
		}
		#endregion

	}
}

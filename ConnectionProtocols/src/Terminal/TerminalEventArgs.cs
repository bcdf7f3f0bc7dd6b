using System;

namespace Connection.Protocols.Terminal
{
	/// <summary>
	/// Carries one chunk of bytes received by a terminal protocol to Received handlers.
	/// </summary>
	public class TerminalEventArgs : EventArgs
	{
		private byte[] _pack;
		public byte[] pack { get { return _pack; } }

		public TerminalEventArgs(byte[] p)
		{
			_pack = p;
		}
	}
}

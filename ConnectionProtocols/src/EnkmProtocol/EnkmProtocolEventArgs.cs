/*
 * Carries a parsed EnkmPacket and a notify string, both fixed at construction and exposed
 * read-only.
 */
using System;

namespace Connection.Protocols.EnkmProtocol
{
	public class EnkmProtocolEventArgs : EventArgs
	{
		private EnkmPacket _pack;
		public EnkmPacket pack { get { return _pack; } }

		private string _notify;
		public string notify { get { return _notify; } }

		public EnkmProtocolEventArgs(EnkmPacket p, string n)
		{
			_pack = p;
			_notify = n;
		}
	}
}

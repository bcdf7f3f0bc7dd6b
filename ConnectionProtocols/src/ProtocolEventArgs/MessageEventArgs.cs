using System;

namespace Connection.Protocols.ProtocolEventArgs
{
	/// <summary>
	/// Text of a connect, disconnect or connection-failure event of a link.
	/// </summary>
	public class MessageEventArgs : EventArgs
	{
		public string Message { get; }

		public MessageEventArgs(string message)
		{
			Message = message;
		}
	}
}

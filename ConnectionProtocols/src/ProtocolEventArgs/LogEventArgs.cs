using System;

namespace Connection.Protocols.ProtocolEventArgs
{
	/// <summary>
	/// One log line: who wrote it, where it goes (log, status or both), its kind and its text.
	/// </summary>
	public class LogEventArgs : EventArgs
	{
		public string SourceName { get; }
		public LogMessageStatus Status { get; }
		public LogMessageType Type { get; }
		public string Message { get; }

		public LogEventArgs(string sourceName, LogMessageStatus status, LogMessageType type, string message)
		{
			SourceName = sourceName;
			Status = status;
			Type = type;
			Message = message;
		}
	}
}

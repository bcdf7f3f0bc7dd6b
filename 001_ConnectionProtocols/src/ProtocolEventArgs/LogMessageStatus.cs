namespace Connection.Protocols.ProtocolEventArgs {
	/// <summary>
	/// Where a message goes: only the log, only the status, or both.
	/// </summary>
	public enum LogMessageStatus {
		OnlyLog,
		OnlyStatus,
		BothLogAndStatus
	}
}

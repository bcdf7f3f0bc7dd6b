namespace Connection.Protocols.ProtocolEventArgs {
	/// <summary>
	/// Where a message goes: only the log, only the status, or both.
	/// </summary>
	public enum LogMessageStatus {
		OnlyLog,
		OnlyStatus,
		BothLogAndStatus,
		// 002's names for the same routing.
		ToLogViewer = OnlyLog,
		ToEventViewer = OnlyStatus,
		ToBothViewers = BothLogAndStatus,
		// Stages of a device session as 002 reports them; they choose no routing of their own.
		Default, Undefined, Info, INFO, Normal, Request, IN_PROGRESS, Finish, Error
	}
}

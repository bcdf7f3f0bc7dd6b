/*
 * Two kinds of log message, Notify and Error, each with a localizable description. The extra names
 * are aliases that share those two values.
 */
using EnsCommon;

namespace Connection.Protocols.ProtocolEventArgs {
	public enum LogMessageType {
		/// <summary>
		/// Every alias repeats the description key of the member it equals, so the displayed text
		/// is the same whichever name is used.
		/// </summary>
		[LocalizableDescription("Notification", typeof(Properties.Localization))]
		Notify,
		[LocalizableDescription("Error", typeof(Properties.Localization))]
		Error,
		// The names 002 uses for the same two kinds.
		[LocalizableDescription("Error", typeof(Properties.Localization))] ERROR = Error,
		/// <summary>
		/// Parsing any of these aliases gives Notify, and ToString on that value may print any name
		/// that shares it.
		/// </summary>
		[LocalizableDescription("Notification", typeof(Properties.Localization))] Info = Notify,
		[LocalizableDescription("Notification", typeof(Properties.Localization))] INFO = Notify,
		[LocalizableDescription("Notification", typeof(Properties.Localization))] Information = Notify,
		[LocalizableDescription("Notification", typeof(Properties.Localization))] Normal = Notify,
		[LocalizableDescription("Notification", typeof(Properties.Localization))] Default = Notify,
		[LocalizableDescription("Notification", typeof(Properties.Localization))] APP = Notify
	}
}

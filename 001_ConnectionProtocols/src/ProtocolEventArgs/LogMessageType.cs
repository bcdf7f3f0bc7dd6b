using EnsCommon;

namespace Connection.Protocols.ProtocolEventArgs {
	public enum LogMessageType {
		/// <summary>
		/// The description is looked up in the Localization resources using the "Notification" key.
		/// </summary>
		[LocalizableDescription("Notification", typeof(Properties.Localization))]
		Notify,
		[LocalizableDescription("Error", typeof(Properties.Localization))]
		Error
	}
}

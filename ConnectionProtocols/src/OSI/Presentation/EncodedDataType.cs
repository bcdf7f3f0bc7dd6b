namespace Connection.Protocols.OSI.Presentation {
	/// <summary>
	/// Тип кодирования данных
	/// </summary>
	public enum EncodedDataType {
		/// <summary>
		/// Пo правилам BER
		/// </summary>
		simply = 0,

		/// <summary>
		/// Пo правилам PER
		/// </summary>
		fully = 1
	}
}

namespace Connection.Protocols.OSI.Presentation {
	/// <summary>
	/// Тип прикладной ассоциации
	/// </summary>
	public enum NormalModeParameterApplicationType {
		/// <summary>
		/// Данные пользователя (просто кодированные) 
		/// </summary>
		userDataSimplyEncodedData = 0,

		/// <summary>
		/// Данные пользователя (полностью кодированные) 
		/// </summary>
		userDataFullyEncodedData = 1
	}
}

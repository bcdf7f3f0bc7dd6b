namespace Connection.Protocols.OSI.Presentation {
	/// <summary>
	/// Only one element is defined here, numbered 0.
	/// </summary>
	public enum NormalModeParametersArContextSpesificType {
		/// <summary>
		/// Список идентификаторов контекста представлений
		/// </summary>
		presentationContextIdentifierList = 0
	}
}

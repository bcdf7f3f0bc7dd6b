namespace Connection.Protocols.OSI.Presentation {
	/// <summary>
	/// Значение результата элемента списка результатов
	/// </summary>
	public enum resultValue {
		/// <summary>
		/// Принятие результата представления
		/// </summary>
		acceptance = 0,

		/// <summary>
		/// Отказ со стороны пользователя
		/// </summary>
		userRejection = 1,

		/// <summary>
		/// Отказ со стороны провайдера
		/// </summary>
		providerRejection = 2
	}
}

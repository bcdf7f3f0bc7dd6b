namespace Connection.Protocols.OSI.Presentation {
	/// <summary>
	/// Тип режима работы
	/// </summary>
	public enum Mode {
		/// <summary>
		/// Режим 1984 года рекомендации X.410
		/// </summary>
		x410_1984 = 0,

		/// <summary>
		/// Стандартный режим представления
		/// </summary>
		normal = 1
	}
}

namespace Connection.Protocols.OSI.Presentation {
	/// <summary>
	/// Тип специфического параметра стандартного режима
	/// </summary>
	public enum NormalModeParameterContextSpesificType {
		/// <summary>
		/// Версия протокола
		/// </summary>
		protocolVersion = 0,

		/// <summary>
		/// Селектор представления вызывающего объекта
		/// </summary>
		callingPresentationSelector = 1,

		/// <summary>
		///  Селектор представления вызываемого объекта
		/// </summary>
		calledPresentationSelector = 2,

		/// <summary>
		///  Селектор представления отвечающего объекта
		/// </summary>
		respondingPresentationSelector = 3,

		/// <summary>
		///  Список определений представления контекста
		/// </summary>
		presentationContextDefinitionList = 4,

		/// <summary>
		///  Список определения результата представления контекста
		/// </summary>
		presentationContextDefinitionResultList = 5,

		/// <summary>
		/// Имя контекста по умолчанию
		/// </summary>
		defaultContextName = 6,

		/// <summary>
		///  Результат контекста по умолчанию
		/// </summary>
		defaultContextResult = 7,

		/// <summary>
		/// Требования представления
		/// </summary>
		presentationRequirements = 8,

		/// <summary>
		/// Требования пользовательского сеанса
		/// </summary>
		userSessionRequirements = 9,

		/// <summary>
		/// Причина провайдера
		/// </summary>
		providerReason = 10,

		/// <summary>
		/// The number 13 is skipped, so extensions is 14 and not the next value after
		/// initiatorsNominatedContext.
		/// </summary>
		protocolOptions = 11,

		/// <summary>
		/// Предлагаемой контекст
		/// </summary>
		initiatorsNominatedContext = 12,

		/// <summary>
		/// Follows 12 directly; no member takes 13.
		/// </summary>
		extensions = 14

	}
}

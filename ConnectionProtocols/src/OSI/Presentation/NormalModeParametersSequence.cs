namespace Connection.Protocols.OSI.Presentation {
	/// <summary>
	/// Типы параметров для параметров нормального режима 
	/// </summary>
	public enum NormalModeParametersSequence {
		/// <summary>
		/// Версия протокола
		/// </summary>
		protocolVersion = 0,

		/// <summary>
		/// Селектор представления вызывающего объекта
		/// </summary>
		callingPresentationSelector = 1,

		/// <summary>
		/// Селектор представления вызываемого объекта
		/// </summary>
		calledPresentationSelector = 2,

		/// <summary>
		///  Список определений представления контекста
		/// </summary>
		presentationContextDefinitionList = 4,

		/// <summary>
		/// Имя контекста по умолчанию
		/// </summary>
		defaultContextName = 6,

		/// <summary>
		/// Требования представления
		/// </summary>
		presentationRequirements = 8,

		/// <summary>
		/// Требования пользовательского сеанса
		/// </summary>
		userSessionRequirements = 9,

		/// <summary>
		/// Values match the same-named members of NormalModeParameterContextSpesificType. Members
		/// 3, 5, 7, 10 and 13 are absent from this sequence.
		/// </summary>
		protocolOptions = 11,

		/// <summary>
		/// Предлагаемой контекст
		/// </summary>
		initiatorsNominatedContext = 12,

		/// <summary>
		/// 14, with 13 unused, as in NormalModeParameterContextSpesificType.
		/// </summary>
		extensions = 14
	}
}

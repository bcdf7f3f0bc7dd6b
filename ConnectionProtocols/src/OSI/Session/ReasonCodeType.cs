namespace Connection.Protocols.OSI.Session { 
    /// <summary>
    /// Код причины
    /// </summary>
    public enum ReasonCodeType {
		/// <summary>
		/// Причина не определена
		/// </summary>
		RejectionByCalledSSuser_reasonNotSpecified = 0,

		/// <summary>
		/// Из-за временной перегрузки
		/// </summary>
		RejectionByCalledSSuser_dueToTemporaryCongestion = 1,

		/// <summary>
		/// Следующие октеты SPDU
		/// </summary>
		RejectionByCalledSSuser_subsequentOctets = 2,

		/// <summary>
		/// Селектор сеанса неизвестен SPM
		/// </summary>
		SessionSelectorUnknown = 0x81,

		/// <summary>
		/// Обычный SS-пользователь не привязан к вызываемой SSAP на SPM
		/// </summary>
		SSuserNotAttachedToSSAP = 0x82,

		/// <summary>
		/// Перегрузка SPM во время установки соединения
		/// </summary>
		SPMcongestionAtConnectTime = 0x83,

		/// <summary>
		/// Предложенные версии протокола сеанса SPM не поддерживаются
		/// </summary>
		ProposedPprotocolVersionsNotSupported = 0x84,

		/// <summary>
		/// Причина отказа со стороны ДСС не указана
		/// </summary>
		RejectionByTheSPM_reasonNotSpecified = 0x85,

		/// <summary>
		/// Отказ со стороны ДСС, заявленный в СРС
		/// </summary>
		RejectionByTheSPM_implementationRestrictionStatedInThePICS = 0x86,
	}
}

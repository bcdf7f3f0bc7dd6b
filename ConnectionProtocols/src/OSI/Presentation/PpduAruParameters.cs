namespace Connection.Protocols.OSI.Presentation {
	/// <summary>
	/// Параметры PPDU AARQ,ARE,RLRQ,RLRE,ABRT
	/// </summary>
	public enum PpduAruParameters {
		/// <summary>
		/// Параметры нормального режима
		/// </summary>
		normalModeParameters = 0
	}
}

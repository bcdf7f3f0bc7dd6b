namespace Connection.Protocols.OSI.Presentation {
    /// <summary>
    /// Тип элементов данных
    /// </summary>
	public enum PresentationDataValuesType {
		/// <summary>
		/// Value 0 corresponds to the simply encoded data form.
		/// </summary>
		singleASN1Type = 0,

		/// <summary>
		/// Value 1 carries octet-aligned data.
		/// </summary>
		octetAligned = 1,

		/// <summary>
		/// Value 2 carries arbitrary data.
		/// </summary>
		arbitrary = 2
	}
}

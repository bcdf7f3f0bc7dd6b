namespace Connection.Protocols.OSI.Transport {
	/// <summary>
	/// Код TPDU
	/// </summary>
	public enum TpduCode {
		/// <summary>
		///  Запрос соединения (Connection Request)
		/// </summary>
		CR = 0x0E, 

		/// <summary>
		///  Подтверждения соединения (Connection Confirm)
		/// </summary>
		CC = 0x0D, 

		/// <summary>
		///  Запрос разъединения (Disconnect Request)
		/// </summary>
		DR = 0x08, 

		/// <summary>
		///  Подтверждение разъединения (Disconnect Confirm)
		/// </summary>
		DC = 0x0C,

		/// <summary>
		///  Данные (Data)
		/// </summary>
		DT = 0x0F, 

		/// <summary>
		///  Срочные данные (Expidited Data)
		/// </summary>
		ED = 0x01, 

		/// <summary>
		///  Подтверждение данных (Data Acknowledge)
		/// </summary>
		AK = 0x06, 

		/// <summary>
		///  Подтверждение срочных данных (Expidited Datea Acknowledgment) 
		/// </summary>
		EA = 0x02, 

		/// <summary>
		///  Отрицание (Reject)
		/// </summary>
		RJ = 0x05, 

		/// <summary>
		///  Ошибка (Error)
		/// </summary>
		ER = 0x07, 

		/// <summary>
		/// Value 0 is the default for this enum and does not match any TPDU code.
		/// </summary>
		NotAvailable = 0x00
	}   
}

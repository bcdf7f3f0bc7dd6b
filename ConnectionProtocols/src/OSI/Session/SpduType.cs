namespace Connection.Protocols.OSI.Session {
	/// <summary>
	/// Типы SPDU
	/// </summary>
	public enum SpduType {
        /// <summary>
        /// The trailing comments give each value in binary. DATA_TRANSFER (0x01) and PLEASE_TOKENS
        /// (0x02) also match TpduCode ED and EA numerically, so a bare number does not show which
        /// layer it belongs to.
        /// </summary>
        CONNECT = 0x0D, // 1101
        ACCEPT = 0x0E, // 1110
        REFUSE = 0x0C, // 1100
        FINISH = 0x09, // 1001
        DISCONNECT = 0x0A, // 1010
        /// <summary>
        /// The five-bit values here go above 0x0F.
        /// </summary>
        ABORT = 0x19, // 11001
        ABORT_ACCEPT = 0x1A, // 11010
        DATA_TRANSFER = 0x01, // 0001
        PLEASE_TOKENS = 0x02, // 0010
        GIVE_TOKENS_ACK = 0x16, // 10110
        /// <summary>
        /// No SPDU has code 0; GetType gives it for empty data.
        /// </summary>
        invalid = 0,
    }
}

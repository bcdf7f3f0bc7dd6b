namespace Connection.Protocols.OSI.Transport {
	/// <summary>
	/// Максимальный размер TPDU в байтах
	/// </summary>
	public enum TpduSize {
		/// <summary>
		/// The code n stands for 2^n bytes. For example, 0x0D is 13, giving 8192, and 0x07 gives
		/// 128.
		/// </summary>
		max8192 = 0x0D,
		max4096 = 0x0C,
		max2048 = 0x0B,
		max1024 = 0x0A,
		max512 = 0x09,
		max256 = 0x08,
		max128 = 0x07
	};
}

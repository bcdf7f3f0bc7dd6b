namespace Connection.Protocols.IEC101
{
	/// <summary>
	/// FT1.2 link-layer function codes (control field, 4 bits) as IEC101 sends and matches them.
	/// Codes from the primary station: 0 reset of remote link, 3 user data with confirmation,
	/// 9 request status of link, 11 request user data (class 2). Codes from the secondary station:
	/// 0 ACK, 1 NACK, 8 user data, 9 data not available, 11 status of link, 14 and 15 link service
	/// not functioning / not implemented.
	/// </summary>
	public enum FunctionCode : byte
	{
		ResetOfRemoteLink = 0,
		USER_DATADATA_NOT_DELIVERED = 1,
		UserData = 3,
		USER_DATA_WITH_CONFIRMATION = 3,
		ACK = 8,
		USER_DATADATA_NOT_AVAILABLE = 9,
		RequestStatusOfLink = 9,
		REQUEST_FOR_USER_DATA = 11,
		RESPOND_STATUS_OF_LINK = 11,
		LINK_SERVICE_NOT_FUNCTIONING = 14,
		LINK_SERVICE_NOT_IMPLEMENTED = 15
	}
}

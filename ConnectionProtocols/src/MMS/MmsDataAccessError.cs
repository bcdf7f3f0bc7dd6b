namespace Connection.Protocols.MMS
{
	/// <summary>
	/// DataAccessError of ISO 9506-2 (the failure of an AccessResult).
	/// </summary>
	public enum MmsDataAccessError
	{
		objectInvalidated = 0,
		hardwareFault = 1,
		temporarilyUnavailable = 2,
		objectAccessDenied = 3,
		objectUndefined = 4,
		invalidAddress = 5,
		typeUnsupported = 6,
		typeInconsistent = 7,
		objectAttributeInconsistent = 8,
		objectAccessUnsupported = 9,
		objectNonExistent = 10,
		objectValueInvalid = 11
	}
}

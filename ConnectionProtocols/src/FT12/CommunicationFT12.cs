/*
 * Byte-valued function codes for FT 1.2 unbalanced-mode links, split into primary-station and
 * secondary-station codes, whose S1, S2 and S3 prefixes name the service class that
 * ClassServiceType numbers 1 to 3.
 */
namespace Connection.Protocols.FT12
{
	//Unbalanced
	public enum UnbalancedModeFunctionCodePrimary: byte
	{
		S2_ResetRemoteLink = 0,
		S2_ResetUserProcess = 1,
		S2_UserData = 3,
		S1_UserData = 4,
		S3_RequestStatusOfLink = 8,
		S3_ResetRemoteLink = 9,
		S3_RequestUserDataClass1 = 10,
		S3_RequestUserDataClass2 = 11,		
	}
	
	public enum UnbalancedModeFunctionCodeSecondary: byte
	{
		S2_ACK = 0,
		S2_NACK = 1,
		S3_UserData = 8,
		S3_NACK_RequestedDataNotAvailable = 9,
		S3_StatusOfLinkOrAccessDemand = 11,
		LinkServiceNotFunctioning = 14,
		LinkServiceNotImplemented = 15		
	}
		
	// Class S2, S3
	public enum ClassServiceType: byte
	{
		S1 = 1,
		S2 = 2,
		S3 = 3		
	}
}

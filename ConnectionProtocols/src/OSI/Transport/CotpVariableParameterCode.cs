/*
 * Codes for the variable-part parameters of COTP TPDUs.
 */
namespace Connection.Protocols.OSI.Transport {
	/// <summary>
	/// Codes fall into two ranges, 0x85 to 0x8B and 0xC0 to 0xC7. TPDUsize at 0xC0 carries a
	/// TpduSize value.
	/// </summary>
	public enum CotpVariableParameterCode {
		AcknowledgeTime = 0x85, 
		ResidualErrorRate2 = 0x86, 
		Priority = 0x87, 
		TransitDelay = 0x88, 
		Throughput = 0x89, 
		ResidualErrorRate=0x89, 
		AssignmentTime = 0x8B, 
		TPDUsize = 0xC0, 
		SrcTsap = 0xC1, 
		DstTsap = 0xC2, 
		Checksum = 0xC3, 
		VersionNumber = 0xC4, 
		SecurityParameters = 0xC5, 
		AdditionalOptionSelection = 0xC6, 
		AlternativeProtocolClass = 0xC7
	}
}

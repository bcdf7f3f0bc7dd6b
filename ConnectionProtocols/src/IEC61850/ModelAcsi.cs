/*
 * Names the ACSI object classes and a second functional-constraint set, which adds SR, OR and BL
 * but lacks XX.
 */
namespace Connection.Protocols.IEC61850
{
	//IEC61850 model start
	public enum AcsiClass
	{
		DataObject,
		DataSet,
		BRCB,
		URCB,
		LCB,
		SGCB,
		Log,
		GCB,
		GSSECB,
		MSVCB,	
		USVCB
	}
	
	
	
	// "MX","ST","CO"
	public enum FunctionalConstraints
	{
		MX,
		ST,
		CO,
		CF,
		DC,
		SP,
		SG,
		RP,
		LG,
		BR,
		GO,
		GS,
		SV,
		SE,
		MS,
		US,
		EX,
		SR,
		OR,
		BL
	}

}

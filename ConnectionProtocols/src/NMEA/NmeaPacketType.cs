/*
 * NMEA sentence types stored in one byte, with Unknown as the zero value.
 */
namespace Connection.Protocols.NMEA {
	/// <summary>
	/// Members take implicit values counting up from zero, so AAM is 1 and ZDA is 22.
	/// </summary>
	public enum NmeaPacketType : byte { 
		Unknown, 
		AAM, 
		ALM, 
		АPA, 
		APB, 
		BOD, 
		DTM, 
		GGA, 
		GLL, 
		GSA, 
		GSV, 
		MSK, 
		MSS, 
		RMA,
		RMB, 
		RMC, 
		RTE, 
		WCV, 
		WPL, 
		XTC, 
		XTE, 
		ZTG, 
		ZDA
	}
}

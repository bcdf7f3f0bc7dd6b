/*
 * Classifies APCI frames; each U-format value is a single bit, and each act/con pair sits in
 * adjacent bits.
 */
namespace Connection.Protocols.IEC104
{
	public enum ApciPacketType: byte
	{
		Unknown,
		IFormat,
		SFormat,
		UFormat
	}
	

	public enum ApciUFormatType: byte
	{
		STARTDTact = 0x04,
		STARTDTcon = 0x08,
		STOPDTact = 0x10,
		STOPDTcon = 0x20,
		TESTFRact = 0x40,
		TESTFRcon = 0x80
	}
}

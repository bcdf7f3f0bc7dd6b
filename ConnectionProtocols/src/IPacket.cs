/*
 * Defines outcome codes for command steps and packet analysis, plus the contract for a packet that
 * serializes to bytes.
 */
namespace Connection.Protocols
{
	public enum CommandResult
	{
		End,
		Next,
		Fail,
		Exception
		
	}
	public enum AnalyzePacketResult
	{
		None,
		Part,
		Full,
		Over, // Peregruz
		Fail,
		Exception
	}
	
	public interface IPacket
	{
		byte[] GetBytes();
	}
}

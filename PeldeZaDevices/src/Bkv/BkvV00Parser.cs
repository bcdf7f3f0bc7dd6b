/*
 * Parser for V00 that adds nothing to BkvParser.
 */
namespace PeldeZa.Devices.Bkv
{

	public class BkvV00Parser : BkvParser
	{
		public BkvV00Parser()
		{ }
	}
}

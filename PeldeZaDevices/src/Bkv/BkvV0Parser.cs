/*
 * Declares a parser that adds nothing to the behavior of BkvParser.
 */
namespace PeldeZa.Devices.Bkv
{
    public class BkvV0Parser : BkvParser
    {
    }
}

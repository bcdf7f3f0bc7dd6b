/*
 * Declares the V12 parser, which adds nothing to the V11 conversions.
 */
using System.Runtime.Serialization.Formatters.Binary;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
	public class Encs3mV2V12Parser : Encs3mV2V11Parser
	{
	}
}

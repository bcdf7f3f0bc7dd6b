/*
 * Declares a parser version that overrides nothing and inherits all conversions from
 * Encs3mV2V5Parser.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Encs3mV2V7Parser derives from this class, so members added here also reach it.
    /// </summary>
    public class Encs3mV2V6Parser : Encs3mV2V5Parser
    {
    }
}

/*
 * Declares no members, so every check comes unchanged from Encs3mV2V10Checker.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V11Checker : Encs3mV2V10Checker
    {
    }
}

/*
 * Adds nothing; all validation is the inherited Encs3mV2V13Checker behavior.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V14Checker : Encs3mV2V13Checker
    {
    }
}

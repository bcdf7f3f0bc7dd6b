/*
 * Adds no checks of its own and behaves exactly as Encs3mV2V9Checker.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V10Checker : Encs3mV2V9Checker
    {
    }
}

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Adds no members; all checks come unchanged from Encs3mV2V8Checker.
    /// </summary>
    public class Encs3mV2V9Checker : Encs3mV2V8Checker
    {

    }
}

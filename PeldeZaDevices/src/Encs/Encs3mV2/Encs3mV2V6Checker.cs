namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Declares no members, so it validates exactly as Encs3mV2V5Checker.
    /// </summary>
    public class Encs3mV2V6Checker : Encs3mV2V5Checker
    {

    }
}

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Adds no members; validation is inherited unchanged from Encs3mV2V4Checker.
    /// </summary>
    public class Encs3mV2V5Checker : Encs3mV2V4Checker
    {

    }
}

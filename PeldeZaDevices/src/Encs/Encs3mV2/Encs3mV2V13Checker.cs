namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Inherits every check from Encs3mV2V12Checker without overriding or adding any.
    /// </summary>
    public class Encs3mV2V13Checker : Encs3mV2V12Checker
    {

    }
}

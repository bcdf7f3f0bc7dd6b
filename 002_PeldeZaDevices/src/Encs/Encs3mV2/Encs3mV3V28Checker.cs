namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Checks of version 28: the rules of version 27 (the later versions build on it).
    /// </summary>
    public class Encs3mV3V28Checker : Encs3mV3V27Checker
    {
    }

    /// <summary>
    /// Checks of version 30: the rules of version 29.
    /// </summary>
    public class Encs3mV3V30Checker : Encs3mV3V29Checker
    {
    }

    /// <summary>
    /// Checks of version 31: the rules of version 30.
    /// </summary>
    public class Encs3mV3V31Checker : Encs3mV3V30Checker
    {
    }

    /// <summary>
    /// Checks of version 32: the rules of version 31.
    /// </summary>
    public class Encs3mV3V32Checker : Encs3mV3V31Checker
    {
    }
}

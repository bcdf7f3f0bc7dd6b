namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Report of version 4: the tables of version 3 (the later versions build on it).
    /// </summary>
    public class Encs3mV2V4Report : Encs3mV2V3Report
    {
    }
}

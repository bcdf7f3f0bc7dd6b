namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Отчет для прибора ЭНКС-3М версии 3.22
    /// </summary>
    public class Encs3mV3V22Report : Encs3mV3V21Report
    {
    }
}

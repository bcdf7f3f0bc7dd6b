namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Отчет для прибора ЭНКС-3М версии 3.27
    /// </summary>
    public class Encs3mV3V27Report : Encs3mV3V26Report
    {
    }
}

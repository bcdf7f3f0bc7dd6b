namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// Отчет для прибора ЭНКС-3М версии 3.26
    /// </summary>
    public class Encs3mV3V26Report : Encs3mV3V25Report
    {

    }
}

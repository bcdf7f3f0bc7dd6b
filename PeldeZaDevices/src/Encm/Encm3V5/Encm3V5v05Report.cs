using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Отчет для ЭНЦМ3.5-05
    /// </summary>
    public class Encm3V5v05Report : SumInternalDeviceReport
    {
    }
}

using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Отчет для ЭНЦМ3.5-08
    /// </summary>
    public class Encm3V5v08Report : Encm3V5v07Report
    {
       
    }
}

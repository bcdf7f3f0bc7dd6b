
/*
 * Declares the v19 report type, an unchanged subclass of the v18 report.
 */
namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v19Report : Encm3V5v18Report
    {
    }
}

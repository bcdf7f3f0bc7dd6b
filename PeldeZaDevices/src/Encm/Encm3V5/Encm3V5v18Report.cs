
/*
 * Declares the v18 report type, which adds nothing to the v17 report.
 */
namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v18Report : Encm3V5v17Report
    {
        public Encm3V5v18Report()
        {

        }
    }
}

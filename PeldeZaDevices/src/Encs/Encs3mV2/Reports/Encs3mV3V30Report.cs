/*
 * Declares a report type that inherits everything from Encs3mV3V29Report unchanged.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Reports
{
    public class Encs3mV3V30Report : Encs3mV3V29Report
    {
 
    }
}

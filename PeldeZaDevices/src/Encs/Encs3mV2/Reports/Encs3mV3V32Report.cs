/*
 * Declares a report type that reuses Encs3mV3V31Report's behaviour without changes.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Reports
{
    public class Encs3mV3V32Report : Encs3mV3V31Report
    {
    }
}

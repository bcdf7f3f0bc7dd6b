/*
 * Declares a report type adding nothing to Encs3mV3V30Report's inherited behaviour.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Reports
{
    public class Encs3mV3V31Report : Encs3mV3V30Report
    {
    }
}

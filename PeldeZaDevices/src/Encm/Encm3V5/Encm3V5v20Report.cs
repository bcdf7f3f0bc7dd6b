/*
 * Adds nothing; all behaviour comes from the version 19 report.
 */
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v20Report : Encm3V5v19Report
    {
    }
}

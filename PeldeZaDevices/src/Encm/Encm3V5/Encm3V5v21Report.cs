/*
 * Adds nothing; all behaviour comes from the version 20 report.
 */
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v21Report : Encm3V5v20Report
    {
    }
}

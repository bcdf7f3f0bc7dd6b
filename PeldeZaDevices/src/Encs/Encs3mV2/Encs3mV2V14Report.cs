/*
 * Report version with no members of its own, so it behaves exactly like Encs3mV2V13Report.
 */
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V14Report : Encs3mV2V13Report
    {
    }
}

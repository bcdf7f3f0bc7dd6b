/*
 * Adds no members, so it keeps its base report layout.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V29Report : Encs3mV3V28Report
    {

    }
}

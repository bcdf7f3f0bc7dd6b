/*
 * Adds no members, so it keeps every rule from its base.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V17Checker : Encs3mV2V16Checker
    {

    }

}

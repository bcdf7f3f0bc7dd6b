/*
 * Adds no members, so it inherits every rule from its base.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV3V23Checker : Encs3mV3V22Checker
    {
       
    }
}

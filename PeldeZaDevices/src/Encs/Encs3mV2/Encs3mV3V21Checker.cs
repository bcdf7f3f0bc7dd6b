using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// + VirtualSystems
    /// </summary>
    public class Encs3mV3V21Checker : Encs3mV3V20Checker
    {

    }
}

using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// + tuts
    /// </summary>
    public class Encs3mV3V19Checker : Encs3mV3V18Checker
    {
    }
}

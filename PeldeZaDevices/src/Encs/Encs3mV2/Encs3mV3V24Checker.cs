using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    /// <summary>
    /// + goose
    /// </summary>
    public class Encs3mV3V24Checker : Encs3mV3V23Checker
    {

    }
}

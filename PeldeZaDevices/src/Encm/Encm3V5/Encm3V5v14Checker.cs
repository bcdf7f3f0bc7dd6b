using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    /// <summary>
    /// Adds nothing to the v13 checks.
    /// </summary>
    public class Encm3V5v14Checker : Encm3V5v13Checker
    {
        
    }
}

/*
 * Declares a checker with no members of its own, so every check comes from Encm3V5v06Checker.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v07Checker : Encm3V5v06Checker
    {
        
    }
}

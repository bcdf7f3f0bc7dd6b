/*
 * Declares a checker with no members of its own, so every check comes from Encm3V5v08Checker.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v09Checker : Encm3V5v08Checker
    {
        
    }
}

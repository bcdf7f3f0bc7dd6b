/*
 * Adds nothing; all behaviour comes from the version 17 checker.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;


namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v18Checker : Encm3V5v17Checker
    {

    }
}

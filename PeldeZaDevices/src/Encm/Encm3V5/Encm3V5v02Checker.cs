/*
 * Declares the v02 checker, which keeps every v01 check unchanged.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v02Checker : Encm3V5v01Checker
    {
    }
}

/*
 * Declares the v05 checker, which keeps every v04 check unchanged.
 */
namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v05Checker : Encm3V5v04Checker
    {
    }
}

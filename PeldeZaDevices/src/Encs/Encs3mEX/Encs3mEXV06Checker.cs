/*
 * Empty subclass, so V06 settings use the V05 checker's rules unchanged.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV06Checker : Encs3mEXV05Checker
    {
    }
}

/*
 * Adds no members, so the V16 report keeps every V15 report section unchanged.
 */
using System.Windows;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV16Report : Encs3mEXV15Report
    {

    }
}

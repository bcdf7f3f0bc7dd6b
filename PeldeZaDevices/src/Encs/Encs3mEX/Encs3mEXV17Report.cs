/*
 * Declares no members, so the V17 report renders the same as V16.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV17Report : Encs3mEXV16Report
    {
    }
}

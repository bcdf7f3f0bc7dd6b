/*
 * Empty subclass, so the V15 report is built exactly like V14.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX
{
    public class Encs3mEXV15Report : Encs3mEXV14Report
    {

    }
}

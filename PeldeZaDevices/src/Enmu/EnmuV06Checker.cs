/*
 * Uses the V05 port rules unchanged, since nothing is overridden.
 */
namespace PeldeZa.Devices.Enmu
{
    public class EnmuV06Checker : EnmuV05Checker
    {
    }
}

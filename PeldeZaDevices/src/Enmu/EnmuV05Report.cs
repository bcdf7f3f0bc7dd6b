/*
 * Declares no members, so it behaves exactly as EnmuV04Report does.
 */
namespace PeldeZa.Devices.Enmu
{
    public class EnmuV05Report : EnmuV04Report
    {
    }
}

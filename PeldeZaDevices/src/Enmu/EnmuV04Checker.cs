/*
 * Declares no members, so it checks exactly as EnmuV03Checker does.
 */
namespace PeldeZa.Devices.Enmu
{
    public class EnmuV04Checker : EnmuV03Checker
    {


    }
}

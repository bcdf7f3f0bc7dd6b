/*
 * Declares no members, so it checks exactly as EnmuV01Checker does.
 */
namespace PeldeZa.Devices.Enmu
{
    public class EnmuV02Checker : EnmuV01Checker
    {

    }
}

/*
 * Inherits all checking unchanged from EnmuV02Checker, adding no members.
 */
namespace PeldeZa.Devices.Enmu
{
    public class EnmuV03Checker : EnmuV02Checker
    {

    }
}

/*
 * An empty subclass, so its behavior is identical to EnmuV05Report.
 */
namespace PeldeZa.Devices.Enmu
{
    public class EnmuV06Report : EnmuV05Report
    {
    }
}

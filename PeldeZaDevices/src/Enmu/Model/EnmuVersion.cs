/*
 * Firmware versions of ENMU; Last aliases V06, value 6.
 */
namespace PeldeZa.Devices.Enmu.Model
{
    public enum EnmuVersion
    {
        V01 = 1,
        V02 = 2,
        V03 = 3,
        V04 = 4,
        V05 = 5,
        V06 = 6,
        
        Last = V06
    }
}

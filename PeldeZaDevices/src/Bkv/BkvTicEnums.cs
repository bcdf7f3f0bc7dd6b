/*
 * Bkv hardware choices for power supply number, aerial supply voltage and quartz type, each
 * numbered from zero.
 */
namespace PeldeZa.Devices.Bkv
{
    public enum BkvPowerSupply
    {
        PowerSupply1, PowerSupply2
    };

    public enum BkvAerialPower
    {
        AerialPower_5v,
        AerialPower_3_3v
    };

    public enum BkvQuarzType
    {
        Quarz_1_26,
        Quarz_0_24,
    };

}

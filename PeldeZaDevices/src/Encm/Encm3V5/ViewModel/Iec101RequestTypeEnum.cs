/*
 * Request kinds Ts, Ti and TsState, coded 0, 1 and 2.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum Iec101RequestTypeEnum
    {
        Ts,
        Ti,
        TsState
    }
}

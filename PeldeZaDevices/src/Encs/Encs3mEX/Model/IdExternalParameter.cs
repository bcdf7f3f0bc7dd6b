/*
 * External parameter ids with explicit codes 0 to 4.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public enum IdExternalParameter
    {
        idExtDi_Sqt = 0,
        idExtDi_SPS = 1,
        idExtDi_DPC = 2,
        idExtAi_fqt = 3,
        idExtAi_iqt = 4
    }
}

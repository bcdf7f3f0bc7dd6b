/*
 * Transport TCP 0 or UDP 1, the same codes as the Encs3mV2 NatType.
 */
namespace PeldeZa.Devices.Encs.Diagnostic.Encs3m.Encs3mEX
{
    public enum NatType
    {
        TCP = 0,
        UDP = 1,
    }
}

/*
 * Polling protocols with explicit codes 0 to 15; None is 0, the default value.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum TypePollingProtocolEnum
    {
        None = 0,
        IEC101 = 1,
        FT3 = 2,
        MODBUS = 3,
        A1800 = 4,
        GOOSE = 5,
        /// <summary>
        /// IEC104 is 6, not next to IEC101 (1).
        /// </summary>
        IEC104 = 6,
        IEC103 = 7,
        CE850M = 8,
        IEC61850 = 9,
        SNMP = 10,
        SPABus = 11,
        OSDP=12,
        Spodes=13,
        Mirtek = 14,
        Minimax = 15,
    }
}

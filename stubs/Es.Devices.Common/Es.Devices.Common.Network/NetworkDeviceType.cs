// Stand-in for Es.Devices.Common.Network.NetworkDeviceType of the maker's shared library (not
// shipped): the device type a device reports on network discovery, a 32-bit device id. The ids of
// ENKM3 and BKV are the ones their UDP boot protocol uses (004 UDPDeviceReset), ENMU-D's the one its
// driver names (002 EnmuDriver), ENMU-A's the one of 002's DevicesHelper; the other ids are not known here and only have to differ.
namespace Es.Devices.Common.Network
{
    public enum NetworkDeviceType : uint
    {
        ENCS3 = 1,
        ENCS31_648 = 2,
        Encs31vsu3m_v2_2912 = 3,
        Encs31vsu3m_v2_2928 = 4,
        Encs31vsu3m_v2_1776 = 5,
        ENCS_3m_648 = 6,
        ENCS_3m_648_v2 = 7,
        ENCS_3m_648_v3 = 8,
        EncmV3_5 = 9,
        EncmV3_5_Busy = 10,
        ENMU_A = 0xEA010001,
        ENIP2_PMU = 12,
        ENKM3 = 0xF427EC35,
        ENKM3_2 = 0xF427EC36,
        BKV = 0x32F4E2BC,
        ENMU_D = 0xED010001,
    }
}

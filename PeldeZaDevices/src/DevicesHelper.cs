/*
 * Maps a device's identity, as reported in its DeviceInfo, to the driver object for that device
 * family and firmware version. Known 32-bit device IDs are declared as constants. InitDriver
 * switches on the full DeviceID first. When no case matches, it falls back to the smaller
 * id_device code from the version block, compared against the DeviceId enum. In each branch
 * ver_proshivka is cast to the family's version enum and passed to that family's GetDriver. A few
 * predicates classify type codes and IDs for callers that need to tell variants apart.
 */
using PeldeZa.Devices.Bkv;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encs.Encs3m.Model;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Enkm.EnkmV2.Model;
using PeldeZa.Devices.Encs.EncsGT.Model;
using PeldeZa.Devices.Enmu.Model;

namespace PeldeZa.Devices
{
    public static class DevicesHelper
    {
        /// <summary>
        /// Each ID is compared as a whole 32-bit value; InitDriver matches some of them directly in
        /// its switch.
        /// </summary>
        public const uint DeviceID_Encs3_244 = 0xB90E3244;

        public const uint DeviceID_Encs3_462 = 0xB90E3462;

        public const uint DeviceID_Encs3_644 = 0xB90E3644;

        public const uint DeviceID_Encs3_808 = 0xB90E3808;

        public const uint DeviceID_Encs3_826 = 0xB90E3826;

        public const uint DeviceID_Encs2 = 0x32F4E2BC;

        public const uint DeviceID_Encs3m = 0x32F4EC3F;

        public const uint DeviceID_Encs3mV2 = 0x32F4E32B;

        public const uint DeviceID_Encs3mV3 = 0x32F4E33C;

        /// <summary>
        /// The two GD variants are treated exactly like DeviceID_Encs3mV3, both by IsEncs3mV3Id and
        /// by the shared case in InitDriver.
        /// </summary>
        public const uint DeviceID_Encs3mV3_GD_ZI = 0x32D4E33C;

        public const uint DeviceID_Encs3mV3_GD_ZK = 0x32B4E33C;

        public const uint DeviceID_Encs3mEX = 0x32F4E30E;

        public const uint DeviceID_Encm3V5 = 0xF427EC35;

        public const uint DeviceID_Encm3V6 = 0xF427EC36;

        public const uint DeviceID_EnmuA = 0xEA010001;

        public const uint DeviceID_EnmuD = 0xED010001;

        public const uint DeviceID_EnmuS0Id = 0xEA010002;

        /// <summary>
        /// Only type code 9 counts here; every other value returns false.
        /// </summary>
        public static bool IsEncs3mV1Type(uint type)
        {
            if (type == 9)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The range is open-ended: codes 10, 11 and anything higher return true, while 9 and below
        /// return false.
        /// </summary>
        public static bool IsEncs3mV2Type(uint type)
        {           
            if (type >= 10)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only type code 1 counts here.
        /// </summary>
        public static bool IsEncs3mEXType(uint type)
        {
            if (type == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true for the base V3 ID and its two GD variants, the same three IDs that share
        /// one case in InitDriver.
        /// </summary>
        public static bool IsEncs3mV3Id(uint id)
        {
            if (id == DeviceID_Encs3mV3 || id == DeviceID_Encs3mV3_GD_ZI || id == DeviceID_Encs3mV3_GD_ZK)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns null when neither the full DeviceID nor the id_device fallback matches, so
        /// callers must handle a null driver.
        /// </summary>
        public static DeviceDriver InitDriver(DeviceInfo info)
        {
            switch(info.DeviceID)
            {
                case DeviceID_Encs2:
                    return BkvDriver.GetDriver((BkvVersion)info.version.ver_proshivka);

                case DeviceID_Encs3m:
                    return Encs3mDriver.GetDriver((Encs3mVersion)info.version.ver_proshivka);

                // The V3 driver receives the value cast to Encs3mV2Version, the same enum used by
                // the V2 case below.
                case DeviceID_Encs3mV3:
                case DeviceID_Encs3mV3_GD_ZI:
                case DeviceID_Encs3mV3_GD_ZK:
                    return Encs3mV3Driver.GetDriver((Encs3mV2Version)info.version.ver_proshivka);

                case DeviceID_Encs3mV2:
                    return Encs3mV2Driver.GetDriver((Encs3mV2Version)info.version.ver_proshivka);

                case DeviceID_Encs3mEX:
                    return Encs3mEXDriver.GetDriver((Encs3mEXVersion)info.version.ver_proshivka);

                // Both Encm3V5 and Encm3V6 go to the Encm3V5 driver.
                case DeviceID_Encm3V5:
                case DeviceID_Encm3V6:
                    return Encm3V5Driver.GetDriver((Encm3V5Version)info.version.ver_proshivka);
                

                case DeviceID_EnmuD:
                    return EnmuDriver.GetDriver((EnmuVersion)info.version.ver_proshivka);                

                // Fallback on version.id_device: the checks run in the order written and the first
                // match returns.
                default:
                    if (info.version.id_device == (uint)DeviceId.BKV)
                    {
                        return BkvDriver.GetDriver((BkvVersion)info.version.ver_proshivka);
                    }

                    // ENCS3_648 chooses among three drivers by testing version fields in order. If
                    // ver_proshivka is below 2, Encs3m is chosen. Otherwise, if ver_microprogramms
                    // is below 0x1E, V2 is chosen. Otherwise, if subver_microprogramms is below 6,
                    // V2 is still chosen. Only when all three thresholds are reached does V3
                    // apply. Example: ver_proshivka 3, ver_microprogramms 0x1E and subver 5 give
                    // V2; subver 6 gives V3.
                    if (info.version.id_device == (uint)DeviceId.ENCS3_648)
                    {
                        if (info.version.ver_proshivka < 2)
                        {
                            return Encs3mDriver.GetDriver((Encs3mVersion)info.version.ver_proshivka);
                        }
                        if (info.version.ver_microprogramms < 0x1E)
                        {
                            return Encs3mV2Driver.GetDriver((Encs3mV2Version)info.version.ver_proshivka);
                        }
                        if(info.version.subver_microprogramms < 0x6)
                        {
                            return Encs3mV2Driver.GetDriver((Encs3mV2Version)info.version.ver_proshivka);
                        }
                        return Encs3mV3Driver.GetDriver((Encs3mV2Version)info.version.ver_proshivka);
                    }

                    if (info.version.id_device == (uint)DeviceId.ENCS3_GT)
                    {
                        return EncsGTDriver.GetDriver((EncsGTVersion)info.version.ver_proshivka);
                    }

                    if (info.version.id_device == (uint)DeviceId.ENCS3M_EX)
                    {
                        return Encs3mEXDriver.GetDriver((Encs3mEXVersion)info.version.ver_proshivka);
                    }
                    
                    if (info.version.id_device == (uint)DeviceId.ENKM3_2)
                    {
                        return EnkmV2Driver.GetDriver((EnkmV2Version)info.version.ver_proshivka);
                    }

                    if (info.version.id_device == (uint)DeviceId.ENKM3_5)
                    {
                        // ENKM3_5 reaches the Encm3V5 driver, the same driver the Encm3V5 and V6
                        // IDs reach directly.
                        return Encm3V5Driver.GetDriver((Encm3V5Version)info.version.ver_proshivka);
                    }

                    if (info.version.id_device == (uint)DeviceId.ENMU_D)
                    {
                        return EnmuDriver.GetDriver((EnmuVersion)info.version.ver_proshivka);
                    }
                    // An unrecognized id_device leaves the switch and falls through to the null
                    // return.
                    break;
            }
            return null;
        }
        /// <summary>
        /// These are the codes compared against version.id_device in InitDriver's fallback. The
        /// values are not contiguous, and only BKV, ENCS3_648, ENCS3_GT, ENCS3M_EX, ENKM3_2,
        /// ENKM3_5 and ENMU_D have a branch there.
        /// </summary>
        public enum DeviceId
        {
            ENCS3_0 = 0,
            ENCS3_1 = 1,
            ENCS3_2 = 2,
            ENCS3_648 = 3,
            ENCS3_4 = 4,
            ENCS3_5 = 5,
            ENKM3_5 = 6,
            ENCS3M_EX = 7,
            ENMU_D = 8,
            ENKM3_2 = 25,
            ENCS3_GT = 26,
            BKV = 28
        }
    }
}

/*
 * Decides, from the connected device's firmware and hardware version numbers, which settings the
 * Bkv view model may show and which choices its drop-down lists offer. Each check reads a version
 * from the view model and returns a bool, a WPF Visibility or a filtered list of EnumDescriptor
 * items. Some checks read deviceInfo.version and compare it inline; others read
 * deviceInformation.firmwareVersion and go through IsVersionNewer. The Visibility helpers wrap the
 * bool checks, while the PRP and PTP support checks combine a firmware check with a hardware
 * check. One 49-entry table converts time zone text to an integer offset and back.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Bkv.ViewModel
{
    /// <summary>
    /// All members are static and keep no per-call state, so each result depends only on the view
    /// model passed in at that moment.
    /// </summary>
    public class BkvFeatures
    {
        /// <summary>
        /// The values are cast to int and compared with EnumDescriptor.EnumIndex in the item lists
        /// below, so they must keep the numbers 0 and 1.
        /// </summary>
        public enum OutputPortSignalType
        {
            // 0-IRIG, 1-PPS
            [Description("IRIG")]
            Irig = 0,
            [Description("PPS")]
            Pps = 1
        }

        /// <summary>
        /// These values are cast to int and compared with EnumDescriptor.Index when the IRIG
        /// subtype list is built.
        /// </summary>
        public enum OutputPortSignalIrigType
        {
            // 0-IRIG A, 1-IRIG B
            [Description("IRIG A")]
            IrigA = 0,
            [Description("IRIG B")]
            IrigB = 1
        }

        /// <summary>
        /// Compares in this order: ver_proshivka, then ver_microprogramms, then
        /// subver_microprogramms. The last component may be equal, so the given version itself
        /// counts as newer. Note that the arguments come in a different order from the comparison.
        /// For example, IsVersionNewer(v, 1, 18, 3) is true for 4.0.0 and for 3.2.0, true for
        /// 3.1.18, and false for 3.1.17.
        /// </summary>
        public static bool IsVersionNewer(DeviceVersion version, uint ver_microprogramms, uint subver_microprogramms, uint ver_proshivka)
        {
            if (version.ver_proshivka > ver_proshivka
            || (version.ver_proshivka   == ver_proshivka
            && version.ver_microprogramms > ver_microprogramms)
            || (version.ver_proshivka   == ver_proshivka
            && version.ver_microprogramms == ver_microprogramms
            && version.subver_microprogramms >= subver_microprogramms)) { return true; }
            return false;
        }

        /// <summary>
        /// Holds 49 entries from -12:00 to +12:00 in half-hour steps, with "00:00" at index 24. The
        /// half-hour entries use a dot instead of a colon, for example "-10.30". The whole-hour
        /// filter only checks the last two characters, so it does not depend on that separator.
        /// </summary>
        private static List<string> TimeZoneItems = new List<string> { "-12:00", "-11:30", "-11:00", "-10.30", "-10:00", "-09.30", "-09:00", "-08.30", "-08:00",
           "-07.30", "-07:00", "-06.30", "-06:00", "-05.30", "-05:00", "-04.30", "-04:00", "-03.30", "-03:00", "-02.30", "-02:00", "-01.30", "-01:00", "-00.30",
            "00:00", "+00.30", "+01:00", "+01.30", "+02:00", "+02.30","+03:00", "+03.30", "+04:00", "+04.30", "+05:00", "+05.30", "+06:00", "+06.30", "+07:00",
           "+07.30", "+08:00", "+08.30", "+09:00", "+09.30", "+10:00", "+10.30", "+11:00", "+11.30","+12:00" };
        /// <summary>
        /// When ver_proshivka is 1, ver_microprogramms &gt;= 1 and subver_microprogramms &gt;= 4
        /// must each hold on their own. So 1.1.4 passes and 1.1.3 fails, while any ver_proshivka of
        /// 2 or more passes.
        /// </summary>
        public static bool IsTimeZoneWithHalfHour(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if (version.ver_proshivka > 1|| (version.ver_proshivka == 1 && version.ver_microprogramms >= 1 && version.subver_microprogramms >= 4)) { return true; }
            return false;
        }

        public static List<string> GetTimeZoneItems(BkvViewModel viewModel)
        {
            // In half-hour mode the shared static list itself is returned, so a caller that
            // changes it changes every later result. In whole-hour mode a new 25-entry list is
            // built, with "00:00" at index 12.
            if (IsTimeZoneWithHalfHour(viewModel)) return TimeZoneItems;
            else return TimeZoneItems.Where(t => t.Substring(t.Length - 2, 2) == "00").ToList();
        }
        /// <summary>
        /// Maps an offset to text by shifting it onto the list index. In half-hour mode the offset
        /// counts half-hour steps, so -5 becomes index 19, which is "-02.30". In whole-hour mode it
        /// counts hours, so 3 becomes index 15, which is "+03:00". Offsets outside the list make
        /// the List indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public static string GetTimeZone(BkvViewModel viewModel, int timeZone)
        {
            var items = GetTimeZoneItems(viewModel);
            if (IsTimeZoneWithHalfHour(viewModel)) return items[timeZone + 24];
            else return items[timeZone + 12];
        }
        /// <summary>
        /// This is the inverse of the method above. For example, "+03:00" in whole-hour mode is
        /// found at index 15 and gives 3. Text that is not in the current list makes IndexOf return
        /// -1, so the result is -25 in half-hour mode or -13 in whole-hour mode. This happens, for
        /// example, when a half-hour string is given while the device only supports whole hours.
        /// </summary>
        public static int GetTimeZone(BkvViewModel viewModel, string timeZone)
        {
            var items = GetTimeZoneItems(viewModel);
            if (IsTimeZoneWithHalfHour(viewModel)) return System.Convert.ToInt32(items.IndexOf(timeZone) - 24);
            else return System.Convert.ToInt32(items.IndexOf(timeZone) - 12);
        }

        public static bool OutputPortSignalTypesAvailabilityForDevice(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // The threshold here is ver_proshivka 1 with subver_microprogramms at least 2, which
            // is lower than the IRIG subtype threshold further down.
            if ((version.ver_proshivka > 1) || ((version.ver_proshivka == 1) && (version.ver_microprogramms >= 0) && (version.subver_microprogramms >= 2)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reports Collapsed when the device firmware is below the signal-type threshold, so the
        /// selector is hidden rather than showing a choice the device cannot take.
        /// </summary>
        public static Visibility OutputPortSignalTypesVisibility(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;

            if (!OutputPortSignalTypesAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        private static List<EnumDescriptor> OutputPortSignalTypeItems =
          new List<EnumDescriptor> { new EnumDescriptor(0, 0, 0, "IRIG", "IRIG"), new EnumDescriptor(1, 1, 1, "PPS", "PPS") };

        /// <summary>
        /// Repeats the threshold used by OutputPortSignalTypesAvailabilityForDevice, so the two
        /// must be changed together. Supported firmware gets IRIG followed by PPS; older firmware
        /// gets IRIG alone.
        /// </summary>
        public static List<EnumDescriptor> GetOutputPortSignalTypeItems(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            List<EnumDescriptor> items = new List<EnumDescriptor>();
            if ((version.ver_proshivka > 1) || ((version.ver_proshivka == 1) && (version.ver_microprogramms >= 0) && (version.subver_microprogramms >= 2)))
            {
                // Items are added one AddRange at a time, so the list order follows these calls
                // and not the order of the static list.
                items.AddRange(OutputPortSignalTypeItems.Where(s => s.EnumIndex == (int)(OutputPortSignalType.Irig)));
                items.AddRange(OutputPortSignalTypeItems.Where(s => s.EnumIndex == (int)(OutputPortSignalType.Pps)));
            }
            else
            {
                items.AddRange(OutputPortSignalTypeItems.Where(s => s.EnumIndex == (int)(OutputPortSignalType.Irig)));
            }
            return items;
        }

        private static List<EnumDescriptor> OutputPortSignalIrigTypeItems =
          new List<EnumDescriptor> { new EnumDescriptor(0, 0, 0, "IRIG A", "IRIG A"), new EnumDescriptor(1, 1, 0, "IRIG B", "IRIG B") };


        public static bool OutputPortSignalIrigTypesAvailabilityForDevice(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if ((version.ver_proshivka > 1) || ((version.ver_proshivka == 1) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 4)))
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// The decision rests only on the selected signal type. It is true just when that item's
        /// EnumIndex equals OutputPortSignalType.Irig, so selecting PPS hides the IRIG subtype
        /// choice.
        /// </summary>
        public static bool OutputPortSignalIrigTypesAvailability(BkvViewModel viewModel, EnumDescriptor outputPortSignalType)
        {
            var version = viewModel.deviceInfo.version;

            if (outputPortSignalType.EnumIndex == (int)BkvFeatures.OutputPortSignalType.Irig)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Both conditions must pass: the firmware must support IRIG subtypes, and the currently
        /// selected output signal must be IRIG.
        /// </summary>
        public static Visibility OutputPortSignalIrigTypesVisibility(BkvViewModel viewModel, EnumDescriptor outputPortSignalType)
        {
            var version = viewModel.deviceInfo.version;

            if (!OutputPortSignalIrigTypesAvailabilityForDevice(viewModel))
            {
                return Visibility.Collapsed;
            }
            if (!OutputPortSignalIrigTypesAvailability(viewModel, outputPortSignalType)) 
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }
        /// <summary>
        /// Uses the same firmware threshold as OutputPortSignalIrigTypesAvailabilityForDevice.
        /// Supported firmware is offered IRIG A and IRIG B; older firmware is offered only IRIG A.
        /// </summary>
        public static List<EnumDescriptor> GetOutputPortSignalIrigTypeItems(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            List<EnumDescriptor> items = new List<EnumDescriptor>();
            if ((version.ver_proshivka > 1) || ((version.ver_proshivka == 1) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 4)))
            {
                // Each pick requires EnumIndex to equal the IRIG signal type and Index to equal
                // the wanted subtype. An entry that fails either test is silently left out of the
                // result.
                items.AddRange(OutputPortSignalIrigTypeItems.Where(s => s.EnumIndex == (int)(OutputPortSignalType.Irig) && s.Index == (int)(OutputPortSignalIrigType.IrigA)));
                items.AddRange(OutputPortSignalIrigTypeItems.Where(s => s.EnumIndex == (int)(OutputPortSignalType.Irig) && s.Index == (int)(OutputPortSignalIrigType.IrigB)));
            }
            else
            {
                items.AddRange(OutputPortSignalIrigTypeItems.Where(s => s.EnumIndex == (int)(OutputPortSignalType.Irig) && s.Index == (int)(OutputPortSignalIrigType.IrigA)));
            }
            return items;
        }

        private static List<EnumDescriptor> ListEthernetPort = new List<EnumDescriptor>
        {
            new EnumDescriptor(0, 0, 0, "LAN-1", "LAN-1"),
            new EnumDescriptor(1, 1, 1, "LAN-2", "LAN-2")
        };
        public static List<EnumDescriptor> GetListEthernetPort(BkvViewModel viewModel)
        {
            // Keeps only the ports whose Index is below the usable LAN count. A count of 1 leaves
            // just the entries with Index 0, and a count of 2 keeps both ports.
            return ListEthernetPort.Where(p => p.Index < Ethernet_NetworkLan_Count(viewModel)).ToList();
        }

        // Uart_Synch_NMEA_GGA
        public static bool Uart_Synch_NMEA_GGA_IsSettingsSupport(BkvViewModel viewModel)
        {
            // This and the other IsVersionNewer-based checks read
            // deviceInformation.firmwareVersion instead of deviceInfo.version.
            var version = viewModel.deviceInformation.firmwareVersion;

            // Requires 3.1.18 or later, with the components ordered ver_proshivka,
            // ver_microprogramms, subver_microprogramms.
            if (IsVersionNewer(version, 1, 18, 3)) { return true; }
            return false;
        }
        public static bool IrigType_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Uses the same per-component threshold as IsTimeZoneWithHalfHour: ver_proshivka 1
            // with both of the lower components at their minimums, or any ver_proshivka above 1.
            if ((version.ver_proshivka > 1) || ((version.ver_proshivka == 1) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 4)))
            {
                return true;
            }
            return false;
        }
        public static Visibility IrigTypeVisibility(BkvViewModel viewModel)
        {
            if (IrigType_IsSettingsSupport(viewModel))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        // Common_SynhTimeWithoutSatellite
        public static bool Common_SynhTimeWithoutSatellite_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Here subver_microprogramms must reach 5, one more than the IRIG type threshold, so
            // 1.1.4 shows the IRIG type setting but not this one.
            if ((version.ver_proshivka > 1) || ((version.ver_proshivka == 1) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 5)))
            {
                return true;
            }
            return false;
        }
        public static Visibility Common_SynhTimeWithoutSatelliteVisibility(BkvViewModel viewModel)
        {
            if (Common_SynhTimeWithoutSatellite_IsSettingsSupport(viewModel))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        // Common_ApplyProtocolDelay
        public static bool Common_ApplyProtocolDelay_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInformation.firmwareVersion;

            // Requires 3.10.1 or later in the ordering used by IsVersionNewer. The screen-saver
            // check below uses the same threshold.
            if (IsVersionNewer(version, 1, 10, 3)) { return true; }
            return false;
        }

        // Common_DisableWithoutSync
        public static bool Common_DisableWithoutSync_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInformation.firmwareVersion;

            // Requires 4.1.20 or later. For example, 4.1.19 fails this check but passes the
            // extended-settings check below.
            if (IsVersionNewer(version, 1, 20, 4)) { return true; }
            return false;
        }

        // Common_ExtendedSettings
        public static bool Common_ExtendedSettings_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInformation.firmwareVersion;

            if (IsVersionNewer(version, 1, 19, 4)) { return true; }
            return false;
        }

        // Common_FixCoordinates
        public static bool Common_FixCoordinates_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInformation.firmwareVersion;

            // Requires 4.1.21 or later, which is the highest IsVersionNewer threshold among these
            // checks.
            if (IsVersionNewer(version, 1, 21, 4)) { return true; }
            return false;
        }


        // GNSS
        public static bool GNSS_Choice_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInformation.firmwareVersion;

            // Requires 3.1.14 or later in IsVersionNewer ordering.
            if (IsVersionNewer(version, 1, 14, 3)) { return true; }
            return false;
        }

        // GPS
        public static bool GPS_EnableScreenSaver_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInformation.firmwareVersion;

            if (IsVersionNewer(version, 1, 10, 3)) { return true; }
            return false;
        }

        public static bool GPS_IsSimulatedGps_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInformation.firmwareVersion;

            // Requires 3.1.12 or later.
            if (IsVersionNewer(version, 1, 12, 3)) { return true; }
            return false;
        }

        // PTP
        public static bool PTP_TAI_UTC_offset_IsAvailable_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInformation.firmwareVersion;

            // Requires 3.1.19 or later.
            if (IsVersionNewer(version, 1, 19, 3)) { return true; }
            return false;
        }

        // Ethernet_PrpSettings
        public static bool Ethernet_PrpSettings_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // When ver_proshivka is 2, ver_microprogramms >= 1 and subver_microprogramms >= 8 must
            // each hold; any ver_proshivka above 2 passes.
            if ((version.ver_proshivka > 2) || ((version.ver_proshivka == 2) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 8)))
            {
                return true;
            }
            return false;
        }

        public static bool Ethernet_PrpSettings_IsHwSupport(BkvViewModel viewModel)
        {
            // A hardwareVersion of 0 or uint.MaxValue is accepted in the same way as version 3 or
            // above, so only values 1 and 2 return false.
            if (viewModel.devInfo.hardwareVersion == 0 || viewModel.devInfo.hardwareVersion == uint.MaxValue) return true;

            if (viewModel.devInfo.hardwareVersion >= 3) return true;

            return false;
        }


        public static bool Ethernet_PrpSettings_IsSupport(BkvViewModel viewModel)
        {
            // Both the firmware check and the hardware check must pass.
            // Ethernet_NetworkLan_IsAvailable relies on this result when PRP restricts the LANs.
            return Ethernet_PrpSettings_IsSettingsSupport(viewModel) && Ethernet_PrpSettings_IsHwSupport(viewModel);
        }
        public static bool Ethernet_PtpSettings_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if ((version.ver_proshivka > 2) || ((version.ver_proshivka == 2) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 8)))
            {
                return true;
            }
            return false;
        }

        public static bool Ethernet_PtpSettings_IsHwSupport(BkvViewModel viewModel)
        {
            if (viewModel.devInfo.hardwareVersion == 0 || viewModel.devInfo.hardwareVersion == uint.MaxValue) return true;

            if (viewModel.devInfo.hardwareVersion >= 3) return true;

            return false;
        }
        public static bool Ethernet_PtpSettings_IsSupport(BkvViewModel viewModel)
        {
            // On top of the PRP-style firmware and hardware checks, devInfo.isActivatePTP must be
            // set. Otherwise PTP settings are unsupported even on capable devices.
            return Ethernet_PtpSettings_IsSettingsSupport(viewModel) && Ethernet_PtpSettings_IsHwSupport(viewModel) && viewModel.devInfo.isActivatePTP;
        }


        public static bool Ethernet_PtpSettings_ClockSource_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // The threshold moves to ver_proshivka 3, with ver_microprogramms >= 1 and
            // subver_microprogramms >= 9 each required. The mode and delay-request checks below
            // use the same threshold.
            if ((version.ver_proshivka > 3) || ((version.ver_proshivka == 3) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 9)))
            {
                return true;
            }
            return false;
        }

        public static bool Ethernet_PtpSettings_Mode_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if ((version.ver_proshivka > 3) || ((version.ver_proshivka == 3) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 9)))
            {
                return true;
            }
            return false;
        }


        private static List<EnumDescriptor> ListEthernetPtpDelayMechanism = new List<EnumDescriptor>
        {
            new EnumDescriptor( 0,  0,  0,  "End-to-End",       "End-to-End"),
            new EnumDescriptor( 1,  1,  1,  "Peer-to-Peer",     "Peer-to-Peer")
        };
        /// <summary>
        /// Returns the shared static list itself, so every caller sees the same instance.
        /// </summary>
        public static List<EnumDescriptor> Ethernet_PtpSettings_ListDelayMechanism()
        {
            return ListEthernetPtpDelayMechanism;
        }


        private static List<EnumDescriptor> ListStepType = new List<EnumDescriptor>
        {
            new EnumDescriptor( 0,  0,  0,  "One step",       "One step"),
            new EnumDescriptor( 1,  1,  1,  "Two step",     "Two step")
        };
        public static List<EnumDescriptor> Ethernet_PtpSettings_ListListStepType()
        {
            return ListStepType;
        }


        /// <summary>
        /// Each label equals 2 raised to the second constructor argument; for example, -3 gives
        /// 0.125. Negative values are stored as their two's-complement byte, so -3 becomes 253.
        /// </summary>
        private static List<EnumDescriptor> ListEthernetPtpAnnounceInterval = new List<EnumDescriptor>
        {
            new EnumDescriptor( 0,  (byte)System.Convert.ToSByte(-3),  0,  "0.125",   "0.125"),
            new EnumDescriptor( 1,  (byte)System.Convert.ToSByte(-2),  1,  "0.25",    "0.25"),
            new EnumDescriptor( 2,  (byte)System.Convert.ToSByte(-1),  2,  "0.5",     "0.5"),
            new EnumDescriptor( 3,  0,   3,  "1",       "1"),
            new EnumDescriptor( 4,  1,  4,  "2",       "2"),
            new EnumDescriptor( 5,  2,  5,  "4",       "4"),
            new EnumDescriptor( 6,  3,  6,  "8",       "8"),
            new EnumDescriptor( 7,  4,  7,  "16",      "16")
        };
        public static List<EnumDescriptor> Ethernet_PtpLanSettings_ListAnnounceInterval()
        {
            return ListEthernetPtpAnnounceInterval;
        }


        public static bool Ethernet_PtpLanSettings_DelayReqInterval_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if ((version.ver_proshivka > 3) || ((version.ver_proshivka == 3) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 9)))
            {
                return true;
            }
            return false;
        }
        public static bool Ethernet_PtpLanSettings_IsUnicastDelayReq_IsSettingsSupport(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            if ((version.ver_proshivka > 3) || ((version.ver_proshivka == 3) && (version.ver_microprogramms >= 1) && (version.subver_microprogramms >= 9)))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Follows the same exponent scheme as the announce list, but goes one step further, to 5,
        /// which gives the "32" label.
        /// </summary>
        private static List<EnumDescriptor> ListEthernetPtpDelayReqInterval = new List<EnumDescriptor>
        {
            new EnumDescriptor( 0,  (byte)System.Convert.ToSByte(-3),     0,  "0.125",   "0.125"),
            new EnumDescriptor( 1,  (byte)System.Convert.ToSByte(-2),     1,  "0.25",    "0.25"),
            new EnumDescriptor( 2,  (byte)System.Convert.ToSByte(-1),     2,  "0.5",     "0.5"),
            new EnumDescriptor( 3,  0,      3,  "1",       "1"),
            new EnumDescriptor( 4,  1,     4,  "2",       "2"),
            new EnumDescriptor( 5,  2,     5,  "4",       "4"),
            new EnumDescriptor( 6,  3,     6,  "8",       "8"),
            new EnumDescriptor( 7,  4,     7,  "16",      "16"),
            new EnumDescriptor( 8,  5,     8,  "32",      "32")
        }; public static List<EnumDescriptor> Ethernet_PtpLanSettings_ListDelayReqInterval()
        {
            return ListEthernetPtpDelayReqInterval;
        }

        public static int Ethernet_NetworkLan_SettingsCount(BkvViewModel viewModel)
        {
            var version = viewModel.deviceInfo.version;
            // Firmware with ver_proshivka of 2 or more configures two LANs; anything older
            // configures one.
            if (version.ver_proshivka >= 2) return 2;
            return 1;
        }
        public static int Ethernet_NetworkLan_HwCount(BkvViewModel viewModel)
        {
            // As in the PRP hardware check, 0 and uint.MaxValue count as full hardware. Versions 1
            // and 2 give one LAN, and 3 or above gives two.
            if (viewModel.devInfo.hardwareVersion == 0 || viewModel.devInfo.hardwareVersion == uint.MaxValue) return 2;
            if (viewModel.devInfo.hardwareVersion < 3) return 1;
            return 2;
        }
        public static int Ethernet_NetworkLan_Count(BkvViewModel viewModel)
        {
            // The lower of the firmware limit and the hardware limit applies. For example,
            // firmware 2.x on hardware version 2 gives Min(2, 1) = 1 LAN.
            return System.Math.Min(Ethernet_NetworkLan_SettingsCount(viewModel), Ethernet_NetworkLan_HwCount(viewModel));
        }
        public static bool Ethernet_NetworkLan_IsAvailable(BkvViewModel viewModel, NetWorkLan lan)
        {
            // A LAN whose position is at or beyond the usable count is unavailable. A LAN not
            // found in NetWorkLans gets index -1 and passes both checks.
            if (viewModel.Network.NetWorkLans.IndexOf(lan) >= Ethernet_NetworkLan_Count(viewModel)) return false;
            // When PRP is supported and enabled, only the first LAN in the list stays available,
            // and every later one is reported as unavailable.
            if (Ethernet_PrpSettings_IsSupport(viewModel) && viewModel.Network.Prp.EnablePrp && viewModel.Network.NetWorkLans.IndexOf(lan) > 0) return false;
            return true;
        }
    }
}

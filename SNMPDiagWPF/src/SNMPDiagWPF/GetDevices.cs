/*
 * Runs network discovery and turns the devices of the chosen types into display strings stored in
 * IPAddr. Suggest maps a list index to a set of device types. Suggestion stores that set in the
 * shared _deviceTypes field before GetSuggestions runs the query that filters on it, so that order
 * must be kept. GetNetBiosName looks up a single address's name through GetCachedOrDiscover.
 */
using System.Net;
using System.Linq;
using Es.Devices.Common.Network;
using System;
using System.Collections.Generic;

namespace SNMPDiagWPF
{
    public static class GetDevices
    {
        private static IList<NetworkDeviceType> _deviceTypes;
        private static int _RespTimeOut = 50;

        private static string[] ipaddr;

        public static string[] IPAddr
        {
            get => ipaddr;
            set => ipaddr = value;
        }

        public static int RespTimeOut
        {
            get => _RespTimeOut;
            // Values below 50 are ignored, so the timeout never drops under its starting value of
            // 50.
            set { if (value >= 50) _RespTimeOut = value; }
        }

        /// <summary>
        /// Fills IPAddr with the devices found of the kind chosen in ViewModel.DevTypeList, by its
        /// position there.
        /// </summary>
        public static void Suggest(int devTypeIndex)
        {
            Suggestion(RespTimeOut, DevTypes(devTypeIndex));
        }

        private static NetworkDeviceType[] DevTypes(int devTypeIndex)
        {
            switch (devTypeIndex)
            {
                case 1: return new[] { NetworkDeviceType.BKV };
                case 2: return new[] { NetworkDeviceType.ENCS3, NetworkDeviceType.ENCS31_648, NetworkDeviceType.Encs31vsu3m_v2_2912, NetworkDeviceType.Encs31vsu3m_v2_2928, NetworkDeviceType.Encs31vsu3m_v2_1776 };
                case 3: return new[] { NetworkDeviceType.ENCS_3m_648, NetworkDeviceType.ENCS_3m_648_v2, NetworkDeviceType.ENCS_3m_648_v3 };
                case 4: return new[] { NetworkDeviceType.ENKM3, NetworkDeviceType.ENKM3_2 };
                case 5: return new[] { NetworkDeviceType.ENMU_A };
                case 6: return new[] { NetworkDeviceType.ENMU_D };
                case 7: return new[] { NetworkDeviceType.ENIP2_PMU };
                // Index 0, or any index outside 1 to 7, selects every NetworkDeviceType value.
                default: return (NetworkDeviceType[])Enum.GetValues(typeof(NetworkDeviceType));
            }
        }

        static void Suggestion(int _RespTimeOut, params NetworkDeviceType[] deviceTypes)
        {
            _deviceTypes = deviceTypes;
            IPAddr = GetSuggestions(_RespTimeOut);
        }

        private static string[] GetSuggestions(int RT)
        {
            var results = from device in Network.Discover(RT, 3)
                          where _deviceTypes.Contains(device.DeviceType)
                          from dev in device.NetbiosName.TrimEnd(' ').EndsWith("BOOT") ? new[] { device.IPAddress + " BOOT" }
                          : new[] { string.Format("{0} ({1} № {2})", device.IPAddress, device.DeviceType, device.SerialNumber == uint.MaxValue ? "n/a" : device.SerialNumber.ToString()) }
                          select dev;

            return results.ToArray();
        }

        public static string GetNetBiosName(IPAddress IP)
        {
            // Returns null when no discovered device has that address.
            return Network.GetCachedOrDiscover(50, 3).FirstOrDefault(x => x.IPAddress.Equals(IP))?.NetbiosName;
        }
    }
}

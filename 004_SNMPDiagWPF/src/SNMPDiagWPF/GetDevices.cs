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
            // Values below 50 are ignored, so the timeout never drops under 50.
            set { if (value >= 50) _RespTimeOut = value; }
        }

        static void Suggestion(int _RespTimeOut, params NetworkDeviceType[] deviceTypes)
        {
            // Must be set before the query runs, since the filter reads it.
            _deviceTypes = deviceTypes;
            IPAddr = GetSuggestions(_RespTimeOut);
        }

        private static string[] GetSuggestions(int RT)
        {
            // Boot-mode devices show only "address BOOT". Others show "address (type № serial)",
            // with uint.MaxValue shown as "n/a".
            var results = from device in Network.Discover(RT, 3)
                          where _deviceTypes.Contains(device.DeviceType)
                          from dev in device.NetbiosName.TrimEnd(' ').EndsWith("BOOT") ? new[] { device.IPAddress + " BOOT" }
                          : new[] { string.Format("{0} ({1} № {2})", device.IPAddress, device.DeviceType, device.SerialNumber == uint.MaxValue ? "n/a" : device.SerialNumber.ToString()) }
                          select dev;

            return results.ToArray();
        }

        public static string GetNetBiosName(IPAddress IP)
        {
            // Returns null when no discovered device has this address.
            return Network.GetCachedOrDiscover(50, 3).FirstOrDefault(x => x.IPAddress.Equals(IP))?.NetbiosName;
        }
    }
}

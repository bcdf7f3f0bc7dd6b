// Stand-in for Es.Devices.Common.Network.Network of the maker's shared library (not shipped). The
// real discovery asks the devices on the network, which are not here: this one answers with the
// devices that the user setting ES_NETWORK_DEVICES lists (an environment variable), entries
// separated by ';', each "address,type,serial,netbios name" (type by name or number; serial and name
// may be left out), e.g. "127.0.0.1,ENKM3,1234,KP-1;127.0.0.2,BKV".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Es.Devices.Common.Network
{
    public static class Network
    {
        public const string DevicesSetting = "ES_NETWORK_DEVICES";

        private static List<NetworkDevice> _cache;

        /// <summary>Discovers the devices; the timeout and retries of a real search are not used.</summary>
        public static NetworkDevice[] Discover(int timeout, int retries)
        {
            var devices = new List<NetworkDevice>();
            var setting = Environment.GetEnvironmentVariable(DevicesSetting) ?? string.Empty;
            foreach (var entry in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var fields = entry.Split(',').Select(x => x.Trim()).ToArray();
                if (fields.Length < 2 || !IPAddress.TryParse(fields[0], out var address)
                    || !Enum.TryParse(fields[1], true, out NetworkDeviceType type))
                    continue;
                var device = new NetworkDevice { IPAddress = address, DeviceType = type };
                if (fields.Length > 2 && uint.TryParse(fields[2], out var serial))
                    device.SerialNumber = serial;
                if (fields.Length > 3)
                    device.NetbiosName = fields[3];
                devices.Add(device);
            }
            _cache = devices;
            return devices.ToArray();
        }

        /// <summary>The devices of the last discovery, or a new discovery when none was made.</summary>
        public static IEnumerable<NetworkDevice> GetCachedOrDiscover(int timeout, int retries)
        {
            return (IEnumerable<NetworkDevice>)_cache ?? Discover(timeout, retries);
        }
    }
}

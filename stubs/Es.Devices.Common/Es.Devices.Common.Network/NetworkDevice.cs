// Stand-in for Es.Devices.Common.Network.NetworkDevice of the maker's shared library (not shipped):
// one device found by network discovery.
using System.Net;

namespace Es.Devices.Common.Network
{
    public class NetworkDevice
    {
        public IPAddress IPAddress { get; set; }

        /// <summary>The NetBIOS name; a device in boot mode ends it with "BOOT".</summary>
        public string NetbiosName { get; set; } = string.Empty;

        public NetworkDeviceType DeviceType { get; set; }

        /// <summary>uint.MaxValue when the device has no serial number.</summary>
        public uint SerialNumber { get; set; } = uint.MaxValue;
    }
}

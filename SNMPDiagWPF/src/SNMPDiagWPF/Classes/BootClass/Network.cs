/*
 * Finds which address of this machine sits in the same IPv4 subnet as a given address. Interfaces
 * are first filtered by IsAvailable. Then each unicast IPv4 address is compared with the given
 * address under that address's own mask, and the first match is returned.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace SNMPDiagWPF.Classes.BootClass
{
    public static class Network
    {
        private static bool IsAvailable(NetworkInterface x)
        {
            return x.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                   x.OperationalStatus == OperationalStatus.Up &&
                   x.SupportsMulticast &&
                   x.IsReceiveOnly == false;
        }

        public static long FindBroadcastIP(IPAddress ip)
        {
            uint ipAddress = BitConverter.ToUInt32(ip.GetAddressBytes(), 0);
            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (IsAvailable(item))
                {
                    foreach (UnicastIPAddressInformation unicastIPAddress in item.GetIPProperties().UnicastAddresses)
                    {
                        if (unicastIPAddress.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            uint destNetworkAddress = BitConverter.ToUInt32(unicastIPAddress.Address.GetAddressBytes(), 0);
                            uint destSubnetMask = BitConverter.ToUInt32(unicastIPAddress.IPv4Mask.GetAddressBytes(), 0);
                            // A zero mask would make every address match, so addresses with a zero
                            // mask are skipped.
                            if (destSubnetMask != 0x0 && (ipAddress & destSubnetMask) == (destNetworkAddress & destSubnetMask))
                            {
                                return destNetworkAddress;
                            }
                        }
                    }
                }
            }
            return 0x00000000;
        }
    }
}

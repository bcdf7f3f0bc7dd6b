/*
 * Holds one discovered device's address and serial label for the address lists in the connection
 * panels.
 */
namespace PeldeZa.Devices.WpfUserControls.Flasher
{
    public struct IpAddressListItem
    {
        public string IP { get; set; }
        public string Serial { get; set; }

        public IpAddressListItem(string ip, string serial)
        {
            IP = ip;
            Serial = serial;
        }

        /// <summary>
        /// Gives "IP (№Serial)". The panels' address setters keep only the text before the first
        /// space.
        /// </summary>
        public override string ToString()
        {
            return IP + " (№" + Serial + ")";
        }
    }
}

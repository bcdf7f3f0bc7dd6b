/*
 * Groups four unsigned integer fields and a character-array password in one value type.
 */
namespace UDPDeviceReset
{
    public struct UdpBootStart
    {
        public uint boot;
        public uint ID;
        public uint serial;
        public uint IP;
        public char[] password;
    };
}

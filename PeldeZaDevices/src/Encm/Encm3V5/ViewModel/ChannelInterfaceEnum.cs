using System.ComponentModel;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// None is 2, not 0, so an unset field defaults to Ethernet.
    /// </summary>
    public enum ChannelInterfaceEnum
    {
        [Description("Ethernet")]
        Ethernet = 0, // mbChannelInterface = iceEthernet
        [Description("Uart")]
        Uart = 1,    // mbChannelInterface = iceUart
        [Description("None")]
        None = 2, // no interface
        TcpIp = Ethernet // TCP/IP over LAN or the modem
    }
}

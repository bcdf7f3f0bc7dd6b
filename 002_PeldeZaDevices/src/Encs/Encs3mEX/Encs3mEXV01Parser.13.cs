using System;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// UDP polling ports, model to view model: the mirror of VModelToModelUdpPort.
    /// </summary>
    public partial class Encs3mEXV01Parser : Encs3mEXParser
    {
        public virtual void ModelToVModelUdpPort(UdpPort udpPort, TPORT_udp udp)
        {
            udpPort.MAC_broadcast = new MAC_adr();
            if (udp.MAC_broadcast != null)
                udpPort.MAC_broadcast.MACstring = udp.MAC_broadcast.MACstring;
            udpPort.IP_broadcast = new IpAddress2();
            if (udp.IP_broadcast != null)
                udpPort.IP_broadcast.IPstring = udp.IP_broadcast.IPstring;
            udpPort.UseVlan = Convert.ToBoolean(udp.use_vlan);
            udpPort.Vlan = udp.VLAN;
            udpPort.RemotePort = udp.udp_remote_port_opros;
            udpPort.LocalPort = udp.udp_local_port_opros;
            udpPort.Synhronization = Convert.ToBoolean(udp.send_synh_on_port);
            if (udp.tuning != null)
            {
                udpPort.LenChannelAddress = Convert.ToBoolean(udp.tuning.Len_of_chanel_adress);
                udpPort.LenAsduAddress = Convert.ToBoolean(udp.tuning.Len_of_ASDU_adress);
                udpPort.LenCOT = Convert.ToBoolean(udp.tuning.Len_of_COT);
                udpPort.LenElementAddress = Convert.ToBoolean(udp.tuning.Len_of_element_adress);
            }
        }
    }
}

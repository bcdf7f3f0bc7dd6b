using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Network settings for one port: bridge name, subnet mask and gateway.
    /// </summary>
    [DataContract]
    public class Tethernet_define
    {
        /// <summary>имя сетевого бридж</summary>
        [DataMember]
        public string nb_name_lan { get; set; }

        /// <summary>Маска подсети работает совместно с GatewayIP</summary>
        [DataMember]
        public IpAddress2 SubnetMask { get; set; }

        /// <summary>ARP запрос к шлюзам по даному адресу</summary>
        [DataMember]
        public IpAddress2 GatewayIP { get; set; }
    }
}

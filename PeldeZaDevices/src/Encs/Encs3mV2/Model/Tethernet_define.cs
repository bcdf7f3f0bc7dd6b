/*
 * Data contract holding a LAN name string with a subnet mask and a gateway, each an IpAddress2.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class Tethernet_define
    {
        [DataMember]
        public string nb_name_lan { get; set; }

        /// <summary>
        /// SubnetMask and GatewayIP are null until assigned.
        /// </summary>
        [DataMember]
        public IpAddress2 SubnetMask { get; set; }

        [DataMember]
        public IpAddress2 GatewayIP { get; set; }
    }
}

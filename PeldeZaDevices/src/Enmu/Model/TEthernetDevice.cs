using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// The IP address of a device polled over Ethernet.
    /// </summary>
    [DataContract]
    public class TEthernetDevice
    {
        [DataMember]
        public IpAddress2 IP { get; set; }
    }
}

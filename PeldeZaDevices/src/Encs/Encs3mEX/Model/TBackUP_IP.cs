using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Reserving settings: the IP address of the partner device (4 bytes in the image).
    /// </summary>
    [DataContract]
    public class TBackUP_IP
    {
        [DataMember]
        public IpAddress2 Remote_enks { get; set; }
    }
}

/*
 * Groups the device address and ASDU address with the Ttuning field lengths used for that link.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class Tlink_tuning
    {
        [DataMember]
        public ushort address_device { get; set; }
        [DataMember]
        public ushort ASDU_address { get; set; }
        [DataMember]
        public Ttuning tuning { get; set; }
    }
}

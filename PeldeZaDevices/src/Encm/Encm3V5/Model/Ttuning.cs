/*
 * Four 16-bit length settings for channel address, ASDU address, COT and element address, shared
 * by Tlink_tuning and TPORT_udp.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class Ttuning
    {
        [DataMember]
        public ushort Len_of_chanel_adress { get; set; }
        [DataMember]
        public ushort Len_of_ASDU_adress{ get; set; }
        [DataMember]
        public ushort Len_of_COT { get; set; }
        [DataMember]
        public ushort Len_of_element_adress { get; set; }
    }
}

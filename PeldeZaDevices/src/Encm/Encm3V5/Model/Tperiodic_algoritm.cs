/*
 * One periodic transmit setting: a 16-bit transmit time and a byte mask.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class Tperiodic_algoritm
    {
        [DataMember]
        public ushort time_transmit { get; set; } //время передачи
        [DataMember]
        public List<byte> mask { get; set; }
    }
}

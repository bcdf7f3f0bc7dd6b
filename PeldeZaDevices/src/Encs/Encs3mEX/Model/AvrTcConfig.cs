/*
 * Serializable settings record with the contract name TTC_avr. It holds a byte-sized device
 * address and a per-device index, plus four 16-bit words whose serialized names are xor, and, or
 * and use.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract(Name = "TTC_avr")]
    public class AvrTcConfig
    {
        [DataMember]
        public Byte lokal_adr_device { get; set; }

        [DataMember]
        public Byte lokal_TC_of_device { get; set; }

        [DataMember(Name = "xor")]
        public UInt16 Xor { get; set; }

        [DataMember(Name = "and")]
        public UInt16 And { get; set; }

        [DataMember(Name = "or")]
        public UInt16 Or { get; set; }

        [DataMember(Name = "use")]
        public UInt16 UseFlag { get; set; }

    }
}

/*
 * Serializable record with the contract name TTU_avr. It holds a 16-bit output address, command
 * and DSC bytes, a Qualifier byte serialized as QU, and a 16-bit timeout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract(Name = "TTU_avr")]
    public class AvrTuConfig
    {
        [DataMember]
        public UInt16 TU_out_adr { get; set; }

        [DataMember]
        public Byte command { get; set; }

        [DataMember]
        public Byte DSC { get; set; }

        [DataMember(Name = "QU")]
        public Byte Qualifier { get; set; }

        [DataMember]
        public UInt16 timeout { get; set; }
    }
}

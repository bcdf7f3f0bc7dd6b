/*
 * One entry of the TASDU_103TC list: an ASDU byte and a 16-bit element address, both serialized
 * under their property names.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TASDU_103_1_2
    {
        [DataMember]
        public Byte ASDU { get; set; }

        [DataMember]
        public UInt16 Adr_element { get; set; }

    }
}

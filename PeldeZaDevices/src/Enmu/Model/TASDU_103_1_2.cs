/*
 * Element type of TASDU_103TC.ASDU103_1_2: one ASDU byte and a 16-bit Adr_element.
 */
using EnsCommon;
using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TASDU_103_1_2
    {
        [DataMember]
        public byte ASDU { get; set; }
        [DataMember]
        public UInt16 Adr_element { get; set; }
    }
}

/*
 * One entry of the TASDU_103TI list: an ASDU byte, a num_TI byte, a 16-bit element address and a
 * byte list serialized as mask.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TASDU_103_3_9
    {
        [DataMember]
        public Byte ASDU { get; set; }

        [DataMember]
        public Byte num_TI { get; set; }

        [DataMember]
        public UInt16 Adr_element { get; set; }

        /// <summary>
        /// The length of this list is not tied to num_TI anywhere in this class.
        /// </summary>
        [DataMember(Name = "mask")]
        public List<Byte> Mask { get; set; }

    }
}

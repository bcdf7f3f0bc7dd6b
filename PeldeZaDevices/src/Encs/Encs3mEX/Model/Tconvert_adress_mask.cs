/*
 * An address paired with a byte mask; a new instance starts with filled defaults rather than empty
 * values.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Tconvert_adress_mask
    {
        [DataMember]
        public UInt16 adress { get; set; }

        [DataMember(Name = "mask")]
        public List<Byte> Mask { get; set; }

        public Tconvert_adress_mask()
        {
            // A new row starts with the address 65535, the largest UInt16, and a mask of sixteen
            // entries all set to 1.
            adress = UInt16.MaxValue;
            Mask = new List<byte>() {  1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        }
    }
}

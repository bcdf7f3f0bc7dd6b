/*
 * Variant of the TU row with a byte-sized local address plus time and inv bytes. The local address
 * here only ranges from 0 to 255, unlike the 16-bit one in Tconvert_adress_TU.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Tconvert_adress_TU_V2
    {
        [DataMember]
        public Byte lokal_adr { get; set; }

        [DataMember(Name = "time")]
        public Byte Time { get; set; }

        [DataMember(Name = "inv")]
        public Byte Inverted { get; set; }

        [DataMember]
        public UInt16 adress_TU { get; set; }

    }
}

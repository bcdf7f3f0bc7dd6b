/*
 * One TU conversion row that pairs a 16-bit local address with a 16-bit TU address.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Tconvert_adress_TU
    {
        [DataMember]
        public UInt16 lokal_adr { get; set; }

        [DataMember]
        public UInt16 adress_TU { get; set; }

    }
}

/*
 * One SP conversion row: a 16-bit local address, a select_type byte, a 16-bit TU address and a
 * 32-bit ustavka_to_device value, all serialized under their property names.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Tconvert_adress_SP
    {
        [DataMember]
        public UInt16 lokal_adr { get; set; }

        [DataMember]
        public Byte select_type { get; set; }

        [DataMember]
        public UInt16 adress_TU { get; set; }

        [DataMember]
        public UInt32 ustavka_to_device { get; set; }
    }
}

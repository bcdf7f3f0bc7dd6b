using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// Maps a 16-bit local address to a 16-bit TU address.
    /// </summary>
    [DataContract]
    public class Tconvert_adress_TU
    {
        [DataMember]
        public UInt16 lokal_adr { get; set; }

        [DataMember]
        public UInt16 adress_TU { get; set; }
    }
}

using System;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    /// <summary>
    /// One SP (set point) address conversion entry: local address, TU address and the value sent
    /// to the device.
    /// </summary>
    [DataContract]
    public class Tconvert_adress_SP
    {
        [DataMember]
        public UInt16 lokal_adr { get; set; }

        [DataMember]
        public UInt16 adress_TU { get; set; }

        [DataMember]
        public UInt32 ustavka_to_device { get; set; }
    }
}

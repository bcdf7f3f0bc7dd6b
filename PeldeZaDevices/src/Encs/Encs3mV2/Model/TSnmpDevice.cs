/*
 * Data contract with a count byte and a list of 16-bit values, null until assigned.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TSnmpDevice
    {
        [DataMember]
        public byte num_TI { get; set; }
        [DataMember]
        public List<ushort> array { get; set; }
    }
}

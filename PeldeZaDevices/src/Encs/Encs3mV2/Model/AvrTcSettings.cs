/*
 * Data contract serialized under the contract name TTC_avr rather than the class name, holding two
 * address bytes and four 16-bit values that are read and written as plain properties.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract(Name = "TTC_avr")]
    public class AvrTcSettings
    {
        [DataMember]
        public byte lokal_adr_device { get; set; }

        [DataMember]
        public byte lokal_TC_of_device { get; set; }

        [DataMember]
        public ushort xor { get; set; }

        /// <summary>
        /// The property is And, but the serialized key stays the lowercase and; Or below keeps or
        /// the same way.
        /// </summary>
        [DataMember(Name = "and")]
        public ushort And { get; set; }

        [DataMember(Name = "or")]
        public ushort Or { get; set; }

        [DataMember]
        public ushort use { get; set; }
    }
}

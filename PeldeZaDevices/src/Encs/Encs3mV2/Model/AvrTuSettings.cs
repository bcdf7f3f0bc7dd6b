/*
 * Data contract serialized under the name TTU_avr, holding an output address, command byte, two
 * code bytes and a 16-bit timeout.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract(Name = "TTU_avr")]
    public class AvrTuSettings
    {
        [DataMember]
        public ushort TU_out_adr { get; set; }

        [DataMember]
        public byte command { get; set; }

        /// <summary>
        /// Dsc and Qu serialize under the uppercase keys DSC and QU, not their property names.
        /// </summary>
        [DataMember(Name = "DSC")]
        public byte Dsc { get; set; }

        [DataMember(Name = "QU")]
        public byte Qu { get; set; }

        [DataMember]
        public ushort timeout { get; set; }
    }
}

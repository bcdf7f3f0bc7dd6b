/*
 * Data contract for one list item of TASDU_103TI: an ASDU byte, a count byte, an element address
 * and a byte mask.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TASDU_103_3_9
    {
        [DataMember]
        public byte ASDU { get; set; }

        [DataMember]
        public byte num_TI { get; set; }

        [DataMember]
        public ushort Adr_element { get; set; }

        /// <summary>
        /// Its length is not tied to num_TI by this class, and it is null until a caller assigns
        /// it.
        /// </summary>
        [DataMember()]
        public List<byte> mask { get; set; }
    }
}

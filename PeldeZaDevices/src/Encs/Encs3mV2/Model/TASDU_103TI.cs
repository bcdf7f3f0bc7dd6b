/*
 * Data contract pairing a 16-bit header and two bytes with a list of ASDU entries that carry
 * masks.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TASDU_103TI
    {
        [DataMember]
        public ushort zagolovok { get; set; }

        [DataMember]
        public byte num_ASDU39 { get; set; }

        [DataMember]
        public byte identifikator { get; set; }

        /// <summary>
        /// Nothing here keeps num_ASDU39 equal to this list's count; the list is null until
        /// assigned.
        /// </summary>
        [DataMember()]
        public List<TASDU_103_3_9> ASDU103_3_9 { get; set; }
    }
}

/*
 * Data contract pairing a 16-bit header and two bytes with a list of ASDU and element-address
 * entries.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TASDU_103TC
    {
        [DataMember]
        public ushort zagolovok { get; set; }

        [DataMember]
        public byte num_ASDU12 { get; set; }

        [DataMember]
        public byte identifikator { get; set; }

        /// <summary>
        /// Nothing here keeps num_ASDU12 equal to this list's count; the list is null until a
        /// caller assigns it.
        /// </summary>
        [DataMember()]
        public List<TASDU_103_1_2> ASDU103_1_2 { get; set; }
    }
}

/*
 * Summing TC block: header word, count byte, identifier and the list of internal TC sequences.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class Tsumm_TC
    {
        /// <summary>
        /// Creates the sequence list empty; num_summ_TC is not set from it.
        /// </summary>
        public Tsumm_TC()
        {
            index_Sequence_internal_TC = new List<TSequence_internal_TC>();
        }
        [DataMember]
        public ushort zagolovok { get; set; }
        [DataMember]
        public byte num_summ_TC { get; set; }
        [DataMember]
        public byte identifikator { get; set; }
        [DataMember]
        public List<TSequence_internal_TC> index_Sequence_internal_TC { get; set; }
    }
}

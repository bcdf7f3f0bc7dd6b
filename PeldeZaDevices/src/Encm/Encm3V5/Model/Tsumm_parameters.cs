/*
 * Summing parameter block: header word, count byte, identifier and a list of internal parameter
 * sequences.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class Tsumm_parameters
    {
        /// <summary>
        /// Starts the sequence list empty; num_summ_parameters stays 0 and is not tied to the list
        /// count.
        /// </summary>
        public Tsumm_parameters()
        {
            index_Sequence_internal_parameters = new List<TSequence_internal_parameters>();

        }

        [DataMember]
        public ushort zagolovok { get; set; }
        [DataMember]
        public byte num_summ_parameters { get; set; }
        [DataMember]
        public byte identifikator { get; set; }
        [DataMember]
        public List<TSequence_internal_parameters> index_Sequence_internal_parameters { get; set; }
    }
}

/*
 * Data contract pairing a count byte with a list of TSequence_internal_parameters entries.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class Tsumm_parameters
    {
        [DataMember]
        public byte num_summ_parameters { get; set; }

        [DataMember()]
        public List<TSequence_internal_parameters> index_Sequence_internal_parameters { get; set; }

        /// <summary>
        /// The list starts empty, not null; num_summ_parameters is not kept equal to its count by
        /// this class.
        /// </summary>
        public Tsumm_parameters()
        {
            index_Sequence_internal_parameters = new List<TSequence_internal_parameters>();
        }
    }
}

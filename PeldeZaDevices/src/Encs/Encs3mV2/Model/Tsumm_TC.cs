/*
 * Data contract pairing a count byte with a list of TSequence_internal_TC entries.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class Tsumm_TC
    {
        [DataMember]
        public byte num_summ_TC { get; set; }

        [DataMember()]
        public List<TSequence_internal_TC> index_Sequence_internal_TC { get; set; }

        /// <summary>
        /// The list starts empty, not null; num_summ_TC is not kept equal to its count by this
        /// class.
        /// </summary>
        public Tsumm_TC()
        {
            index_Sequence_internal_TC = new List<TSequence_internal_TC>();
        }
    }
}

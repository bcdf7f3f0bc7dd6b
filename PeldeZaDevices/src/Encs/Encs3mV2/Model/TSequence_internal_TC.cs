/*
 * Data contract for one internal TC sequence: seven setting bytes and a list of element addresses.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TSequence_internal_TC
    {
        [DataMember]
        public byte num_internal_TC { get; set; }

        [DataMember]
        public byte init_TC { get; set; }

        [DataMember]
        public byte invert_input_TC { get; set; }

        [DataMember]
        public byte deistvie { get; set; }

        [DataMember]
        public byte invert_output_TC { get; set; }

        [DataMember]
        public byte get_TC_from_TC_oprosa { get; set; }

        [DataMember]
        public byte time_deistvie { get; set; }

        /// <summary>
        /// Each address is 16-bit, so it ranges from 0 to 65535.
        /// </summary>
        [DataMember]
        public List<ushort> Adr_element { get; set; }

        /// <summary>
        /// Creating the list here means a new instance starts with an empty list rather than null,
        /// so callers can add addresses at once.
        /// </summary>
        public TSequence_internal_TC()
        {
            Adr_element = new List<ushort>();
        }
    }
}

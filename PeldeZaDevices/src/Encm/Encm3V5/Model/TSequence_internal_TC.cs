/*
 * Describes one internal TC sequence entry as byte settings plus a list of element addresses, all
 * exposed as data contract members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TSequence_internal_TC
    {
        /// <summary>
        /// Starts Adr_element as an empty list, so a new instance can be filled without a null
        /// check; the byte members start at 0.
        /// </summary>
        public TSequence_internal_TC()
        {
            Adr_element = new List<ushort>();
        }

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
        [DataMember]
        public List<ushort> Adr_element { get; set; }            //Адреса элементов 
    }
}

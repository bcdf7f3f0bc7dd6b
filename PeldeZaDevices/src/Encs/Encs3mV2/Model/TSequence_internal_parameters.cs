/*
 * Data contract for one internal parameter sequence: three bytes, two coefficient pairs and two
 * address lists.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TSequence_internal_parameters
    {
        [DataMember]
        public byte num_internal_parameters { get; set; }

        [DataMember]
        public byte float_group { get; set; }

        [DataMember]
        public byte delitel { get; set; }

        /// <summary>
        /// The coefficients form two pairs, an int and a float each: long_koeff with float_koeff,
        /// and long_koeffB with float_koeffB.
        /// </summary>
        [DataMember]
        public int long_koeff { get; set; }

        [DataMember]
        public float float_koeff { get; set; }

        [DataMember]
        public int long_koeffB { get; set; }

        [DataMember]
        public float float_koeffB { get; set; }

        /// <summary>
        /// No constructor exists here, so both Adr_element and Adr_element2 stay null until
        /// assigned, unlike TSequence_internal_TC, which creates its list.
        /// </summary>
        [DataMember]
        public List<ushort> Adr_element { get; set; }

        [DataMember]
        public List<TSequence_internal_parameters_Adr_element> Adr_element2 { get; set; }
    }

    /// <summary>
    /// Item type for Adr_element2, pairing a 16-bit address with a descriptor byte; both are public
    /// fields marked DataMember.
    /// </summary>
    public class TSequence_internal_parameters_Adr_element
    {
        [DataMember]
        public ushort Adr_element;

        [DataMember]
        public byte descriptor;
    }
}

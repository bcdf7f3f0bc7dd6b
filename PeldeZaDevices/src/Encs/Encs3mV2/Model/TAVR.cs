/*
 * Data contract that groups a byte mask with five AvrTcSettings entries and five AvrTuSettings
 * entries. Every member serializes under its property name, so the names below are part of the
 * stored format.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TAVR
    {
        [DataMember]
        public System.Collections.Generic.List<byte> mask { get; set; }

        /// <summary>
        /// TC_svn through TC_oc all share the AvrTcSettings shape, serialized as TTC_avr.
        /// </summary>
        [DataMember]
        public AvrTcSettings TC_svn { get; set; }

        [DataMember]
        public AvrTcSettings TC_shvn_a { get; set; }

        [DataMember]
        public AvrTcSettings TC_shvn_b { get; set; }

        [DataMember]
        public AvrTcSettings TC_avr_not_ready { get; set; }

        [DataMember]
        public AvrTcSettings TC_oc { get; set; }

        /// <summary>
        /// TU_svn_otkl through TU_oc_otkl all share the AvrTuSettings shape, serialized as TTU_avr.
        /// </summary>
        [DataMember]
        public AvrTuSettings TU_svn_otkl { get; set; }

        [DataMember]
        public AvrTuSettings TU_shvn_a_vkl { get; set; }

        [DataMember]
        public AvrTuSettings TU_shvn_b_vkl { get; set; }

        [DataMember]
        public AvrTuSettings TU_oc_vkl { get; set; }

        [DataMember]
        public AvrTuSettings TU_oc_otkl { get; set; }
    }
}

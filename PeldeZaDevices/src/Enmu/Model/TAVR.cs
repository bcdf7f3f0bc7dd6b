/*
 * Data contract that gathers a byte mask, five AvrTelecommandConfig members prefixed TC_ and five
 * AvrTelecontrolOutput members prefixed TU_. Every property is a DataMember, so all eleven are
 * serialized.
 */
using EnsCommon;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TAVR
    {
        /// <summary>
        /// None of the members has an initializer, so the list and every object-typed member stay
        /// null until they are assigned or deserialized.
        /// </summary>
        [DataMember]
        public List<byte> mask { get; set; }
        [DataMember]
        public AvrTelecommandConfig TC_svn { get; set; }
        [DataMember]
        public AvrTelecommandConfig TC_shvn_a { get; set; }
        [DataMember]
        public AvrTelecommandConfig TC_shvn_b { get; set; }
        [DataMember]
        public AvrTelecommandConfig TC_avr_not_ready { get; set; }
        [DataMember]
        public AvrTelecommandConfig TC_oc { get; set; }
        [DataMember]
        public AvrTelecontrolOutput TU_svn_otkl { get; set; }
        [DataMember]
        public AvrTelecontrolOutput TU_shvn_a_vkl { get; set; }
        [DataMember]
        public AvrTelecontrolOutput TU_shvn_b_vkl { get; set; }
        [DataMember]
        public AvrTelecontrolOutput TU_oc_vkl { get; set; }
        [DataMember]
        public AvrTelecontrolOutput TU_oc_otkl { get; set; }
    }
}

/*
 * Groups a byte mask with five AvrTcConfig entries and five AvrTuConfig entries, each under its
 * own serialized name. Each entry is a separate object, so the slots can hold different addresses
 * and values.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TAVR
    {
        /// <summary>
        /// No constructor is defined, so the mask and all ten entries are null until a caller or
        /// the deserializer fills them.
        /// </summary>
        [DataMember(Name = "mask")]
        public List<Byte> Mask { get; set; }

        [DataMember(Name = "TC_svn")]
        public AvrTcConfig TcSvnState { get; set; }

        [DataMember(Name = "TC_shvn_a")]
        public AvrTcConfig TcShvnChannelA { get; set; }

        [DataMember(Name = "TC_shvn_b")]
        public AvrTcConfig TcShvnChannelB { get; set; }

        /// <summary>
        /// Unlike its neighbours, this member has no Name. It is therefore serialized as
        /// TC_avr_not_ready, the property name itself.
        /// </summary>
        [DataMember]
        public AvrTcConfig TC_avr_not_ready { get; set; }

        [DataMember(Name = "TC_oc")]
        public AvrTcConfig TcOvercurrent { get; set; }

        [DataMember(Name = "TU_svn_otkl")]
        public AvrTuConfig TuSvnDisable { get; set; }

        [DataMember(Name = "TU_shvn_a_vkl")]
        public AvrTuConfig TuShvnAEnable { get; set; }

        [DataMember(Name = "TU_shvn_b_vkl")]
        public AvrTuConfig TuShvnBEnable { get; set; }

        [DataMember(Name = "TU_oc_vkl")]
        public AvrTuConfig TuOvercurrentEnable { get; set; }

        [DataMember(Name = "TU_oc_otkl")]
        public AvrTuConfig TuOvercurrentDisable { get; set; }
    }
}

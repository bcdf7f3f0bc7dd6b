/*
 * Groups publisher settings: four unsigned timer values, TimerT0 to TimerT3, alongside the GoCBs
 * list of individual publishers, all exposed as data-contract members for serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace PeldeZa.Devices.Enmu.Model
{
    [DataContract]
    public class TIec61850SettingsGooosePublishers
    {
        [DataMember]
        public uint TimerT0 { get; set; }
        [DataMember]
        public uint TimerT1 { get; set; }
        [DataMember]
        public uint TimerT2 { get; set; }
        [DataMember]
        public uint TimerT3 { get; set; }

        [DataMember]
        public List<TIec61850SettingsGooosePublisher> GoCBs { get; set; }
    }
}

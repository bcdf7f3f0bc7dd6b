/*
 * Five bool trigger switches used by TIec61850SettingsReport. It has the same members as
 * TIec61850SettingsReport_TrgOps, but the two are separate classes.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850SettingsTrgOps
    {
        [DataMember]
        public bool general_interrogation { get; set; }

        [DataMember]
        public bool integrity { get; set; }

        [DataMember]
        public bool data_update { get; set; }

        [DataMember]
        public bool quality_change { get; set; }

        [DataMember]
        public bool data_change { get; set; }
    }
}

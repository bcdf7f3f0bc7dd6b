/*
 * Five bool trigger switches for a client report: general interrogation, integrity, data update,
 * quality change and data change, each serialized under its own name.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850SettingsReport_TrgOps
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

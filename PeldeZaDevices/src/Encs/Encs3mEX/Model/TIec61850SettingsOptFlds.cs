/*
 * Nine bool switches for optional report fields, each serialized under its property name.
 * TIec61850SettingsReport_OptFlds has the same nine names, but the two are distinct classes, so a
 * value of one cannot be assigned where the other is expected.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850SettingsOptFlds
    {
        [DataMember]
        public bool segmentation { get; set; }

        [DataMember]
        public bool conf_revision { get; set; }

        [DataMember]
        public bool entryID { get; set; }

        [DataMember]
        public bool buffer_overflow { get; set; }

        [DataMember]
        public bool data_reference { get; set; }

        [DataMember]
        public bool data_set_name { get; set; }

        [DataMember]
        public bool reason_for_inclusion { get; set; }

        [DataMember]
        public bool report_time_stamp { get; set; }

        [DataMember]
        public bool sequence_number { get; set; }
    }
}

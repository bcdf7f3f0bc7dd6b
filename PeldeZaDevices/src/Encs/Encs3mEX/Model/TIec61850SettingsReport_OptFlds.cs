/*
 * Nine bool switches for optional fields of a client report. It repeats TIec61850SettingsOptFlds
 * member for member, but nothing links the two, so renaming a member in one leaves the other
 * unchanged.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850SettingsReport_OptFlds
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

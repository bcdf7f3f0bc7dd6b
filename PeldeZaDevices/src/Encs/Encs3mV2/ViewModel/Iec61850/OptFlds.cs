namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850
{
    /// <summary>
    /// Optional fields of a report (IEC 61850-7-2).
    /// </summary>
    public class OptFlds
    {
        public bool sequence_number { get; set; }
        public bool report_time_stamp { get; set; }
        public bool reason_for_inclusion { get; set; }
        public bool data_set_name { get; set; }
        public bool data_reference { get; set; }
        public bool buffer_overflow { get; set; }
        public bool entryID { get; set; }
        public bool conf_revision { get; set; }
        public bool segmentation { get; set; }

        public void Copy(OptFlds optFlds)
        {
            sequence_number = optFlds.sequence_number;
            report_time_stamp = optFlds.report_time_stamp;
            reason_for_inclusion = optFlds.reason_for_inclusion;
            data_set_name = optFlds.data_set_name;
            data_reference = optFlds.data_reference;
            buffer_overflow = optFlds.buffer_overflow;
            entryID = optFlds.entryID;
            conf_revision = optFlds.conf_revision;
            segmentation = optFlds.segmentation;
        }
    }
}

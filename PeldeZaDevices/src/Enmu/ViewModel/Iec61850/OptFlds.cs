namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// The optional fields of a report (IEC 61850-7-2 OptFlds).
    /// </summary>
    public class OptFlds
    {
        public bool segmentation { get; set; }
        public bool conf_revision { get; set; }
        public bool entryID { get; set; }
        public bool buffer_overflow { get; set; }
        public bool data_reference { get; set; }
        public bool data_set_name { get; set; }
        public bool reason_for_inclusion { get; set; }
        public bool report_time_stamp { get; set; }
        public bool sequence_number { get; set; }
    }
}

// Stand-in for the maker's optional fields of an imported report (the type of
// Es.Devices.Common.Protocols.Iec61850.Import.Report.OptFlds), read from OptFields of a
// ReportControl.

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class ReportOptionalFields
    {
        public bool SequenceNumber { get; set; }

        public bool TimeStamp { get; set; }

        public bool InclusionReason { get; set; }

        public bool DatasetName { get; set; }

        public bool DataReference { get; set; }

        public bool BufferOverflow { get; set; }

        public bool EntryID { get; set; }

        public bool ConfigRef { get; set; }
    }
}

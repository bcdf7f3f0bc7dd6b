namespace Bradalia.Common.Iec61850.Enip2M
{
    /// <summary>
    /// The optional fields (OptFlds) of a report control block: what a report carries besides the
    /// values.
    /// </summary>
    public class Enip2MIec61850ReportContentOptions
    {
        public bool SequenceNumber { get; set; }
        public bool TimeStamp { get; set; }
        public bool InclusionReason { get; set; }
        public bool DataSetName { get; set; }
        public bool DataReference { get; set; }
        public bool BufferOverflow { get; set; }
        public bool EntryID { get; set; }
        public bool ConfigurationRevision { get; set; }
        public bool Segmentation { get; set; }
    }
}

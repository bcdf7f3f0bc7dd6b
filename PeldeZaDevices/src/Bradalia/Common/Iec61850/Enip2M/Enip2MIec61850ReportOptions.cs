namespace Bradalia.Common.Iec61850.Enip2M
{
    /// <summary>
    /// The trigger options (TrgOps) of a report control block: what makes the server send a
    /// report.
    /// </summary>
    public class Enip2MIec61850ReportOptions
    {
        public bool DataChange { get; set; }
        public bool QualityChange { get; set; }
        public bool DataUpdate { get; set; }
        public bool Integrity { get; set; }
        public bool GeneralInterrogation { get; set; }
    }
}

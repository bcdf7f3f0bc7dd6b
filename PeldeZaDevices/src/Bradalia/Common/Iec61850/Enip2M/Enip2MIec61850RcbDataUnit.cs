/*
 * A report data unit whose group is BR only when the attached report is a buffered
 * Enip2MIec61850Rcb. No report, or another report type, gives RP, and the fallback report name is
 * RCB plus ReportIndex.
 */
namespace Bradalia.Common.Iec61850.Enip2M
{
    public class Enip2MIec61850RcbDataUnit : Enip2MIec61850ReportDataUnit
    {
        protected override string Group
        {
            get { return Rcb != null && Rcb.Buffered ? "BR" : "RP"; }
        }

        protected override string DefaultName
        {
            get { return "RCB"; }
        }

        private Enip2MIec61850Rcb Rcb
        {
            get { return Report as Enip2MIec61850Rcb; }
        }

        public Enip2MIec61850RcbDataUnit(int bit, int reportId, string child)
            : base(bit, reportId, child)
        {
        }
    }
}

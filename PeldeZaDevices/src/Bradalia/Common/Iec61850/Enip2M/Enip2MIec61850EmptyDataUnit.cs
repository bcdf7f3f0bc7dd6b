/*
 * A report data unit with empty group, default name and child. It stays hidden even when a report
 * is attached, and the collection writes it to no JSON array.
 */
using Belvovex.Common.Json;

namespace Bradalia.Common.Iec61850.Enip2M
{
    public class Enip2MIec61850EmptyDataUnit : Enip2MIec61850ReportDataUnit
    {
        protected override string Group
        {
            get { return ""; }
        }

        protected override string DefaultName
        {
            get { return ""; }
        }

        public override bool Visible
        {
            get { return false; }
        }

        public Enip2MIec61850EmptyDataUnit(int bit, int reportId)
            : base(bit, reportId, "")
        {
        }
    }
}

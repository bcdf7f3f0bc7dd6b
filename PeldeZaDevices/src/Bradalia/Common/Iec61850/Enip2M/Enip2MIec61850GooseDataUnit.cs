/*
 * A report data unit whose name uses group GO. With no report attached it falls back to GOOSE
 * followed by ReportIndex, and the collection writes it to the Goose array.
 */
using Belvovex.Common.Json;

namespace Bradalia.Common.Iec61850.Enip2M
{
    public class Enip2MIec61850GooseDataUnit : Enip2MIec61850ReportDataUnit
    {
        protected override string Group
        {
            get { return "GO"; }
        }

        protected override string DefaultName
        {
            get { return "GOOSE"; }
        }

        public Enip2MIec61850GooseDataUnit(int bit, int reportId, string child)
            : base(bit, reportId, child)
        {
        }
    }
}

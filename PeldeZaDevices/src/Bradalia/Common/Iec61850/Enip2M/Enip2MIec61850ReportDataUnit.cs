/*
 * A base for data units tied to a report. The name is rebuilt on every read from the report's
 * logical node, the subclass group, the report name and an optional child, joined by $. Without a
 * report it falls back to LLN0 and DefaultName plus ReportIndex, and Visible is false.
 */
using Belvovex.Common.Json;

namespace Bradalia.Common.Iec61850.Enip2M
{
    public abstract class Enip2MIec61850ReportDataUnit : Enip2MIec61850DataUnit
    {
        private string _child;
        private string _format;

        [JsonIgnoreAttribute]
        public int ReportId { get; set; }

        protected abstract string Group { get; }
        protected abstract string DefaultName { get; }
        
        [JsonIgnoreAttribute]
        public override bool Visible { get { return Report != null; } }

        /// <summary>
        /// Only the getter is overridden, so assigning Name stores into the base property but does
        /// not change what this returns.
        /// </summary>
        public override string Name
        {
            get { return string.Format(_format, GetReportLogicalNode(), Group, GetReportName(), _child); }
        }

        [JsonIgnoreAttribute]
        public int Bit { get; private set; }
        [JsonIgnoreAttribute]
        public int ReportIndex { get; set; }
        [JsonIgnoreAttribute]
        public Enip2MIec61850ReportBase Report { get; set; }

        protected Enip2MIec61850ReportDataUnit(int bit, int reportId, string child)
        {
            Bit = bit;
            ReportId = reportId;
            _child = child;
            // With child q the format is {0}${1}${2}$q. An RCB unit with no report, ReportIndex 2
            // and that child becomes the LLN0 string, then $RP$RCB2$q. A null or empty child
            // leaves no trailing $.
            _format = "{0}${1}${2}" + (string.IsNullOrEmpty(child) ? null : "$") + child;
        }

        private string GetReportName()
        {
            return Report == null ? string.Format("{0}{1}", DefaultName, ReportIndex) : Report.Name;
        }

        private Enip2MIec61850LogicalNode GetReportLogicalNode()
        {
            return Report == null ? Enip2MIec61850LogicalNode.LLN0 : Report.LogicalNode;
        }
    }
}

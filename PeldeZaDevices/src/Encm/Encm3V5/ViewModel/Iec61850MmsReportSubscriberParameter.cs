/*
 * Holds one subscriber parameter's name, the candidate data mappings from a report, and the chosen
 * value, quality and timestamp mappings. Candidate lists are filtered from ListDataMapping by Type
 * on each read. Quality and timestamp lists are the same for every kind, the Di kind offers
 * BOOLEAN values, the Ai kind offers FLOAT32 or INT32 values, and the base kind offers none.
 */
using System.Collections.Generic;
using System.Linq;
using Bradalia.Common.Iec61850.Cid;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Iec61850MmsReportSubscriberParameter : NotifyPropertyChanged
    {
        public string Name { get; set; }
        public List<Enip2MIec61850DataMapping> ListDataMapping { get; set; }
        public virtual List<Enip2MIec61850DataMapping> ListValues { get { return null; } }
        public Enip2MIec61850DataMapping Value { get; set; }
        /// <summary>
        /// Each read builds a new list, and a null ListDataMapping yields null rather than an empty
        /// list.
        /// </summary>
        public virtual List<Enip2MIec61850DataMapping> ListQuality { get { return ListDataMapping?.Where(d => d.Type == "Quality").ToList(); } }
        public Enip2MIec61850DataMapping Quality { get; set; }
        public virtual List<Enip2MIec61850DataMapping> ListTimeStamp { get { return ListDataMapping?.Where(d => d.Type == "Timestamp").ToList(); } }
        public Enip2MIec61850DataMapping TimeStamp { get; set; }
        public Iec61850MmsReportSubscriberParameter()
        {
            ListDataMapping = new List<Enip2MIec61850DataMapping>();
        }
    }
    public class Iec61850MmsReportSubscriberParameterDi : Iec61850MmsReportSubscriberParameter
    {
        public override List<Enip2MIec61850DataMapping> ListValues
        {
            get { return ListDataMapping?.Where(d => d.Type == "BOOLEAN").ToList(); }

        }
    }
    public class Iec61850MmsReportSubscriberParameterAi : Iec61850MmsReportSubscriberParameter
    {
        public override List<Enip2MIec61850DataMapping> ListValues
        {
            get { return ListDataMapping?.Where(d => d.Type == "FLOAT32" || d.Type == "INT32").ToList(); }

        }
    }
}

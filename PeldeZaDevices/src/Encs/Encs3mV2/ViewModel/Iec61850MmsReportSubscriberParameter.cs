using System.Collections.Generic;
using System.Linq;
using Bradalia.Common.Iec61850.Cid;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// One TS or TI of the subscribing device and the value, quality and time of the report's
    /// data it takes.
    /// </summary>
    public class Iec61850MmsReportSubscriberParameter : NotifyPropertyChanged
    {
        public Iec61850MmsReportSubscriberParameter()
        {
            ListDataMapping = new List<Enip2MIec61850DataMapping>();
        }

        public string Name { get; set; }

        public List<Enip2MIec61850DataMapping> ListDataMapping { get; set; }

        /// <summary>
        /// The report data a value of this kind can come from.
        /// </summary>
        public virtual List<Enip2MIec61850DataMapping> ListValues
        {
            get { return null; }
        }

        public Enip2MIec61850DataMapping Value { get; set; }

        public List<Enip2MIec61850DataMapping> ListQuality
        {
            get { return ListDataMapping?.Where(d => d.Type == "Quality").ToList(); }
        }

        public Enip2MIec61850DataMapping Quality { get; set; }

        public List<Enip2MIec61850DataMapping> ListTimeStamp
        {
            get { return ListDataMapping?.Where(d => d.Type == "Timestamp").ToList(); }
        }

        public Enip2MIec61850DataMapping TimeStamp { get; set; }
    }

    /// <summary>
    /// A TI: float or integer values.
    /// </summary>
    public class Iec61850MmsReportSubscriberParameterAi : Iec61850MmsReportSubscriberParameter
    {
        public override List<Enip2MIec61850DataMapping> ListValues
        {
            get { return ListDataMapping?.Where(d => d.Type == "FLOAT32" || d.Type == "INT32").ToList(); }
        }
    }

    /// <summary>
    /// A TS: boolean values.
    /// </summary>
    public class Iec61850MmsReportSubscriberParameterDi : Iec61850MmsReportSubscriberParameter
    {
        public override List<Enip2MIec61850DataMapping> ListValues
        {
            get { return ListDataMapping?.Where(d => d.Type == "BOOLEAN").ToList(); }
        }
    }
}

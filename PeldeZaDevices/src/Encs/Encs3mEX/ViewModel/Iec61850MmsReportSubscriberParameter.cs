/*
 * Defines the row models for the report data assignment page. Each row carries a parameter name
 * and the selected report's data mapping list, and it offers filtered candidate lists for value,
 * quality and timestamp. It also holds the entries picked for each. The Ai row offers FLOAT32 or
 * INT32 mappings as values, the Di row offers BOOLEAN ones, and the base class offers none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnsCommon;
using Bradalia.Common.Iec61850.Cid;


namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class Iec61850MmsReportSubscriberParameter : NotifyPropertyChanged
    {
        public string Name { get; set; }
        public List<Enip2MIec61850DataMapping> ListDataMapping { get; set; }



        /// <summary>
        /// The base class has no value candidates; the subclasses override this.
        /// </summary>
        public virtual List<Enip2MIec61850DataMapping> ListValues { get { return null; } }

        public Enip2MIec61850DataMapping Value { get; set; }

        public virtual List<Enip2MIec61850DataMapping> ListQuality
        {
            get
            {
                // The list is rebuilt on every read. It is null when ListDataMapping is null,
                // which happens when a row is built while no report is selected.
                return ListDataMapping?.Where(d => d.Type == "Quality").ToList();
            }
        }
        public Enip2MIec61850DataMapping Quality { get; set; }

        public virtual List<Enip2MIec61850DataMapping> ListTimeStamp
        {
            get
            {
                return ListDataMapping?.Where(d => d.Type == "Timestamp").ToList();
            }
        }
        public Enip2MIec61850DataMapping TimeStamp { get; set; }


        public Iec61850MmsReportSubscriberParameter()
        {
            // This default empty list is replaced by whatever an object initializer assigns, null
            // included.
            ListDataMapping = new List<Enip2MIec61850DataMapping>();
        }
    }

    public class Iec61850MmsReportSubscriberParameterAi : Iec61850MmsReportSubscriberParameter
    {

        public override List<Enip2MIec61850DataMapping> ListValues { 
            get 
            { 
                return ListDataMapping?.Where(d => d.Type == "FLOAT32" || d.Type == "INT32").ToList();              
            } 
        }
    }

    public class Iec61850MmsReportSubscriberParameterDi : Iec61850MmsReportSubscriberParameter
    {

        public override List<Enip2MIec61850DataMapping> ListValues
        {
            get
            {
                return ListDataMapping?.Where(d => d.Type == "BOOLEAN").ToList();
            }
        }
    }
}

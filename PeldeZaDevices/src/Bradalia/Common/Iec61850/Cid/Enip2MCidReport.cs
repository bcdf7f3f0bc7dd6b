/*
 * Holds the settings of one report control block, together with its dataset members and data
 * mappings. The constructor creates the address, both option sets and both lists, so callers can
 * fill them without null checks.
 */
using Bradalia.Common.Iec61850.Enip2M;
using System.Collections.Generic;

namespace Bradalia.Common.Iec61850.Cid
{
    public class Enip2MCidReport
    {
        public Enip2MCidAddress Address { get; set; }
        public bool IsBuffered { get; set; }
        public string IedName { get; set; }
        public string LogicDeviceName { get; set; }
        public string Name { get; set; }
        public string NamePath { get; set; }

        public string Identifier { get; set; }
        /// <summary>
        /// Built on each read, so Identifier "rpt1" with IedName "IED1" gives "rpt1 (ied IED1)",
        /// and a null part leaves an empty slot.
        /// </summary>
        public string Description => $"{Identifier} (ied {IedName})";
        public string DatasetName { get; set; }
        public string DatasetPath { get; set; }
        /// <summary>
        /// Change for any change in the contents of Server ConfRev
        /// </summary>
        public uint ConfRev { get; set; }
        /// <summary>
        /// BufTm in ms
        /// </summary>
        public uint BufTm { get; set; }
        /// <summary>
        /// IntgPd in ms
        /// </summary>
        public uint IntgPd { get; set; }

        public Enip2MIec61850ReportContentOptions OptFlds { get; set; }
        public Enip2MIec61850ReportOptions TrgOps { get; set; }
        /// <summary>
        /// DataUnits cannot be reassigned from outside, so the list made in the constructor stays.
        /// DataMapping can be replaced or set to null by callers.
        /// </summary>
        public List<Enip2MCidReportDataUnit> DataUnits { get; private set; }
        public List<Enip2MIec61850DataMapping> DataMapping { get; set; }

        public Enip2MCidReport()
        {
            Address = new Enip2MCidAddress();
            OptFlds = new Enip2MIec61850ReportContentOptions();
            TrgOps = new Enip2MIec61850ReportOptions();
            DataUnits = new List<Enip2MCidReportDataUnit>();
            DataMapping = new List<Enip2MIec61850DataMapping>();
        }
    }
}

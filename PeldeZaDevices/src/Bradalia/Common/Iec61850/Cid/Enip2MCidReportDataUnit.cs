/*
 * Holds one report data entry read from an IEC 61850 SCL configuration: the SCL document, IED and
 * FCDA it came from, plus instance names and data object and attribute names and types. It is a
 * plain property bag, and only LogicalNodeName derives a value.
 */
using Es.Devices.Common.Protocols.Iec61850.Scl;

namespace Bradalia.Common.Iec61850.Cid
{
	public class Enip2MCidReportDataUnit
	{
		public int Index { get; set; }

		public string IedInstance { get; set; }

		public string Prefix { get; set; }

		public string LogicalDeviceInstance { get; set; }

		public string LogicalNodeInstance { get; set; }

		public SCL SCL { get; set; }

		public tIED IED { get; set; }

		/// <summary>
		/// LogicalNodeName joins this FCDA's ldInst, prefix, lnClass and lnInst fields; the
		/// separate instance properties above are not used there.
		/// </summary>
		public tFCDA FCDA { get; set; }

        public string DataObjectName { get; set; }

        public string DataObjectTypeCdc { get; set; }

        public string DataAttributeType { get; set; }

        public string DataAttributeName { get; set; }


        /// <summary>
        /// FCDA must be set before reading; ldInst "LD0", prefix "", lnClass "GGIO", lnInst "1"
        /// give "LD0/GGIO1".
        /// </summary>
        public string LogicalNodeName => $"{FCDA.ldInst}/{FCDA.prefix}{FCDA.lnClass}{FCDA.lnInst}";
    }
}

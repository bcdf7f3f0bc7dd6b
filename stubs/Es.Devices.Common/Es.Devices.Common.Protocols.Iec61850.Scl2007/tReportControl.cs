// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tReportControl: a report
// control block (tReportControl) of the IEC 61850-6 SCL schema, edition 2007 (revision B), written
// and read with XmlSerializer in the SCL XML namespace (http://www.iec.ch/61850/2003/SCL). Only the
// members that the families' DeviceScl2007 CID exporters use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tReportControl : tUnNaming
    {
        public tTrgOps TrgOps { get; set; }

        public tReportControlOptFields OptFields { get; set; }

        public tRptEnabled RptEnabled { get; set; }

        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public string datSet { get; set; }

        [XmlAttribute]
        public uint intgPd { get; set; }

        [XmlAttribute]
        public string rptID { get; set; }

        [XmlAttribute]
        public uint confRev { get; set; }

        [XmlAttribute]
        public bool buffered { get; set; }

        [XmlAttribute]
        public uint bufTime { get; set; }
    }
}

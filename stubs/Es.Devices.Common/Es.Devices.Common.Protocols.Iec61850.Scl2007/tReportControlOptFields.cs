// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tReportControlOptFields: the
// optional fields of a report (anonymous type of tReportControl.OptFields) of the IEC 61850-6 SCL
// schema, edition 2007 (revision B), written and read with XmlSerializer in the SCL XML namespace
// (http://www.iec.ch/61850/2003/SCL). Only the members that the families' DeviceScl2007 CID
// exporters use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(AnonymousType = true, Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tReportControlOptFields
    {
        [XmlAttribute]
        public bool seqNum { get; set; }

        [XmlAttribute]
        public bool timeStamp { get; set; }

        [XmlAttribute]
        public bool dataSet { get; set; }

        [XmlAttribute]
        public bool reasonCode { get; set; }

        [XmlAttribute]
        public bool dataRef { get; set; }

        [XmlAttribute]
        public bool bufOvfl { get; set; }

        [XmlAttribute]
        public bool entryID { get; set; }

        [XmlAttribute]
        public bool configRef { get; set; }
    }
}

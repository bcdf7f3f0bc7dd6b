// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl.tReportControlOptFields: the
// optional fields of a report (anonymous type of tReportControl.OptFields) of the IEC 61850-6 SCL
// schema, edition 1 (2003), written and read with XmlSerializer in the SCL XML namespace
// (http://www.iec.ch/61850/2003/SCL). Only the members that the families' DeviceScl2003 CID
// exporters and the CID importer Enip2MCidImporter use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl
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

        [XmlAttribute]
        public bool segmentation { get; set; }
    }
}

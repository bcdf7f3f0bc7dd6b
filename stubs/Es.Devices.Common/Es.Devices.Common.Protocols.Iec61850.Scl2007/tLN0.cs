// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tLN0: the logical node zero
// (tLN0) of the IEC 61850-6 SCL schema, edition 2007 (revision B), written and read with
// XmlSerializer in the SCL XML namespace (http://www.iec.ch/61850/2003/SCL). Only the members that
// the families' DeviceScl2007 CID exporters use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tLN0 : tAnyLN
    {
        [XmlElement("GSEControl")]
        public tGSEControl[] GSEControl { get; set; }

        [XmlAttribute]
        public string lnClass { get; set; }

        [XmlAttribute]
        public string inst { get; set; }
    }
}

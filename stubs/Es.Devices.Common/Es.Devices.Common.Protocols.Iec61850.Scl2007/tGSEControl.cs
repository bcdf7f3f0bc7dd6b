// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tGSEControl: a GOOSE control
// block (tGSEControl) of the IEC 61850-6 SCL schema, edition 2007 (revision B), written and read
// with XmlSerializer in the SCL XML namespace (http://www.iec.ch/61850/2003/SCL). Only the members
// that the families' DeviceScl2007 CID exporters use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tGSEControl : tUnNaming
    {
        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public string datSet { get; set; }

        [XmlAttribute]
        public uint confRev { get; set; }

        [XmlIgnore]
        public bool confRevSpecified { get; set; }

        [XmlAttribute]
        public tGSEControlTypeEnum type { get; set; }

        [XmlAttribute]
        public string appID { get; set; }
    }
}

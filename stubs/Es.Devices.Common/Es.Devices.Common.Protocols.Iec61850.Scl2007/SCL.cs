// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.SCL: the root element (SCL)
// of the IEC 61850-6 SCL schema, edition 2007 (revision B), written and read with XmlSerializer in
// the SCL XML namespace (http://www.iec.ch/61850/2003/SCL). Only the members that the families'
// DeviceScl2007 CID exporters use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(AnonymousType = true, Namespace = "http://www.iec.ch/61850/2003/SCL")]
    [XmlRoot(Namespace = "http://www.iec.ch/61850/2003/SCL", IsNullable = false)]
    public class SCL : tBaseElement
    {
        public tHeader Header { get; set; }

        public tCommunication Communication { get; set; }

        [XmlElement("IED")]
        public tIED[] IED { get; set; }

        public tDataTypeTemplates DataTypeTemplates { get; set; }

        [XmlAttribute]
        public string version { get; set; }

        [XmlAttribute]
        public string revision { get; set; }
    }
}

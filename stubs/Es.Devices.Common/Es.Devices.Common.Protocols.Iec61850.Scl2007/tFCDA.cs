// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tFCDA: a data set member
// (tFCDA) of the IEC 61850-6 SCL schema, edition 2007 (revision B), written and read with
// XmlSerializer in the SCL XML namespace (http://www.iec.ch/61850/2003/SCL). Only the members that
// the families' DeviceScl2007 CID exporters use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tFCDA
    {
        [XmlAttribute]
        public string ldInst { get; set; }

        [XmlAttribute]
        public string prefix { get; set; }

        [XmlAttribute]
        public string lnClass { get; set; }

        [XmlAttribute]
        public string lnInst { get; set; }

        [XmlAttribute]
        public string doName { get; set; }

        [XmlAttribute]
        public string daName { get; set; }

        [XmlAttribute]
        public tFCEnum fc { get; set; }

        [XmlAttribute]
        public uint ix { get; set; }

        [XmlIgnore]
        public bool ixSpecified { get; set; }
    }
}

// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tGSE: the GSE element, the
// address of a GOOSE control block (tGSE) of the IEC 61850-6 SCL schema, edition 2007 (revision B),
// written and read with XmlSerializer in the SCL XML namespace (http://www.iec.ch/61850/2003/SCL).
// Only the members that the families' DeviceScl2007 CID exporters use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tGSE : tUnNaming
    {
        [XmlArrayItem("P", IsNullable = false)]
        public tP[] Address { get; set; }

        public tDurationInMilliSec MinTime { get; set; }

        public tDurationInMilliSec MaxTime { get; set; }

        [XmlAttribute]
        public string ldInst { get; set; }

        [XmlAttribute]
        public string cbName { get; set; }
    }
}

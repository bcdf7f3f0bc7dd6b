// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tAbstractDataAttribute: the
// base type of data attributes (tAbstractDataAttribute) of the IEC 61850-6 SCL schema, edition 2007
// (revision B), written and read with XmlSerializer in the SCL XML namespace
// (http://www.iec.ch/61850/2003/SCL). Only the members that the families' DeviceScl2007 CID
// exporters use.

using System.ComponentModel;
using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tAbstractDataAttribute : tUnNaming
    {
        public tAbstractDataAttribute()
        {
            valKind = tValKindEnum.Set;
        }

        [XmlAttribute]
        public string name { get; set; }

        [XmlAttribute]
        public tBasicTypeEnum bType { get; set; }

        [XmlAttribute]
        public string type { get; set; }

        [XmlAttribute]
        [DefaultValue(tValKindEnum.Set)]
        public tValKindEnum valKind { get; set; }
    }
}

// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl.tDOType: a data object type
// (tDOType) of the IEC 61850-6 SCL schema, edition 1 (2003), written and read with XmlSerializer in
// the SCL XML namespace (http://www.iec.ch/61850/2003/SCL). Items holds its SDO and DA elements.
// Only the members that the families' DeviceScl2003 CID exporters and the CID importer
// Enip2MCidImporter use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tDOType : tBaseElement
    {
        [XmlElement("DA", typeof(tDA))]
        [XmlElement("SDO", typeof(tSDO))]
        public tBaseElement[] Items { get; set; }

        [XmlAttribute]
        public string id { get; set; }

        [XmlAttribute]
        public string cdc { get; set; }
    }
}

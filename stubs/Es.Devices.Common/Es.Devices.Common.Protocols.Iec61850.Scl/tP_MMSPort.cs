// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl.tP_MMSPort: the address
// parameter P of type "MMS-Port" (tP_MMSPort) of the IEC 61850-6 SCL schema, edition 1 (2003),
// written and read with XmlSerializer in the SCL XML namespace (http://www.iec.ch/61850/2003/SCL).
// Only the members that the families' DeviceScl2003 CID exporters and the CID importer
// Enip2MCidImporter use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_MMSPort : tP
    {
    }
}

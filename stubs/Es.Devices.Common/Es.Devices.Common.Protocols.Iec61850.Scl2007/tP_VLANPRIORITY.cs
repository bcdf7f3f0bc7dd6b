// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tP_VLANPRIORITY: the address
// parameter P of type "VLAN-PRIORITY" (tP_VLANPRIORITY) of the IEC 61850-6 SCL schema, edition 2007
// (revision B), written and read with XmlSerializer in the SCL XML namespace
// (http://www.iec.ch/61850/2003/SCL). Only the members that the families' DeviceScl2007 CID
// exporters use.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public class tP_VLANPRIORITY : tP
    {
    }
}

// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl.tHeaderNameStructure: the
// nameStructure values of the Header of the IEC 61850-6 SCL schema, edition 1 (2003); the XML names
// are the schema's.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public enum tHeaderNameStructure
    {
        IEDName,
        FuncName
    }
}

// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tServiceSettingsEnum: the
// settings kinds of control block attributes (tServiceSettingsEnum) of the IEC 61850-6 SCL schema,
// edition 2007 (revision B); the XML names are the schema's.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public enum tServiceSettingsEnum
    {
        Dyn,
        Conf,
        Fix,
        Configured = Conf
    }
}

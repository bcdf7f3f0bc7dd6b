// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tUnitMultiplierEnum: the
// unit multipliers (tUnitMultiplierEnum) of the IEC 61850-6 SCL schema, edition 2007 (revision B);
// the XML names are the schema's.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public enum tUnitMultiplierEnum
    {
        [XmlEnum("")]
        Item,
        m,
        k,
        M,
        [XmlEnum("μ")]
        mu,
        y,
        z,
        a,
        f,
        p,
        n,
        c,
        d,
        da,
        h,
        G,
        T,
        P,
        E,
        Z,
        Y
    }
}

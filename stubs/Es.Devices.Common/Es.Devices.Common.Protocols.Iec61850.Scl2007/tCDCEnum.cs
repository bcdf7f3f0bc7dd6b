// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tCDCEnum: the common data
// classes (tCDCEnum) of the IEC 61850-6 SCL schema, edition 2007 (revision B); the XML names are the
// schema's.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public enum tCDCEnum
    {
        SPS,
        DPS,
        INS,
        ENS,
        ACT,
        ACD,
        SEC,
        BCR,
        HST,
        VSS,
        MV,
        CMV,
        SAV,
        WYE,
        DEL,
        SEQ,
        HMV,
        HWYE,
        HDEL,
        SPC,
        DPC,
        INC,
        ENC,
        BSC,
        ISC,
        APC,
        BAC,
        SPG,
        ING,
        ENG,
        ORG,
        TSG,
        CUG,
        VSG,
        ASG,
        CURVE,
        CSG,
        DPL,
        LPL,
        CSD,
        VSD
    }
}

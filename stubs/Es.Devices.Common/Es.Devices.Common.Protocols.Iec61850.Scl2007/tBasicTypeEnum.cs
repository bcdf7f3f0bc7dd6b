// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Scl2007.tBasicTypeEnum: the basic
// types of data attributes (tBasicTypeEnum) of the IEC 61850-6 SCL schema, edition 2007 (revision
// B); the XML names are the schema's. The other names are the spellings that the families' data
// attribute classes use for the same types; UNKNOWN is no SCL type and is never written.

using System.Xml.Serialization;

namespace Es.Devices.Common.Protocols.Iec61850.Scl2007
{
    [XmlType(Namespace = "http://www.iec.ch/61850/2003/SCL")]
    public enum tBasicTypeEnum
    {
        BOOLEAN,
        INT8,
        INT16,
        INT24,
        INT32,
        INT64,
        INT128,
        INT8U,
        INT16U,
        INT24U,
        INT32U,
        FLOAT32,
        FLOAT64,
        Enum,
        Dbpos,
        Tcmd,
        Quality,
        Timestamp,
        VisString32,
        VisString64,
        VisString65,
        VisString129,
        VisString255,
        Octet64,
        Unicode255,
        Struct,
        EntryTime,
        Check,
        ObjRef,
        Currency,
        PhyComAddr,
        TrgOps,
        OptFlds,
        SvOptFlds,
        LogOptFlds,
        EntryID,
        Octet6,
        Octet16,
        [XmlIgnore]
        UNKNOWN,
        Boolean = BOOLEAN,
        TCK_BOOLEAN = BOOLEAN,
        Int8 = INT8,
        Int16 = INT16,
        Int24 = INT24,
        Int32 = INT32,
        Int64 = INT64,
        Int128 = INT128,
        Int8U = INT8U,
        Int8u = INT8U,
        Int16u = INT16U,
        Int24u = INT24U,
        Int32u = INT32U,
        Float32 = FLOAT32,
        Float64 = FLOAT64,
        ENUMERATED = Enum,
        CODEDENUM = Dbpos,
        QUALITY = Quality,
        TIMESTAMP = Timestamp,
        TIME_STAMP = Timestamp,
        VISIBLE_STRING_255 = VisString255,
        UNICODE_STRING_255 = Unicode255
    }
}

/*
 * Edition, node type and data type enums for the IEC 61850 model, all numbered from 0.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Edition_Last is 1, the code of Edition_2_0, so the two compare equal.
    /// </summary>
    public enum Iec61850EditionEnum { Edition_1, Edition_2_0, Edition_Last = Edition_2_0 };
    public enum TIec61850ModelCDC_NodeTypeEnum { DO, DA};
    /// <summary>
    /// None 0 to Currency 19; FLOAT32, for example, is 12.
    /// </summary>
    public enum TIec61850ModelCDC_DataTypeEnum {  None, BOOLEAN, INT8, INT16, INT24, INT32, INT64, INT128, INT8U, INT16U, 
        INT24U, INT32U, FLOAT32, FLOAT64, ENUMERATED, CODED_ENUM, OCTET_STRING, VISIBLE_STRING, UNICODE_STRING, Currency};
}

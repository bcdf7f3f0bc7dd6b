/*
 * Mapping data types None 0 to Currency 19, in the same order as TIec61850ModelCDC_DataTypeEnum.
 */
namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// A cast between the two keeps the name: FLOAT32 is 12 in both.
    /// </summary>
    public enum MappingDataTypeEnum { None, BOOLEAN, INT8, INT16, INT24, INT32, INT64, INT128, INT8U, INT16U,
        INT24U, INT32U, FLOAT32, FLOAT64, ENUMERATED, CODED_ENUM, OCTET_STRING, VISIBLE_STRING, UNICODE_STRING, Currency
    }
}

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// General is the later serializers' name of a data object (a node with children): the V16
    /// model heap walks the children of General nodes, and every data object here is a DO.
    /// </summary>
    public enum TIec61850ModelCDC_NodeTypeEnum { DO, DA, General = DO, ConstructObject = 3 };
    /// <summary>
    /// Same members and order as MappingDataTypeEnum, from None at 0 to Currency at 19.
    /// </summary>
    public enum TIec61850ModelCDC_DataTypeEnum {  None, BOOLEAN, INT8, INT16, INT24, INT32, INT64, INT128, INT8U, INT16U, 
        INT24U, INT32U, FLOAT32, FLOAT64, ENUMERATED, CODED_ENUM, OCTET_STRING, VISIBLE_STRING, UNICODE_STRING, Currency};
}

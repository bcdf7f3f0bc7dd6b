namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Internal is 0 and the default; ValueRef is 2.
    /// </summary>
    public enum MappingValueTypeEnum
    {
        Internal,
        Value,
        ValueRef,

        // The firmware's names of the same codes
        MAP_VALUE_TYPE_INTERNAL = Internal,
        MAP_VALUE_TYPE_VALUE = Value,
        MAP_VALUE_TYPE_VALUE_REF = ValueRef,
    }
}

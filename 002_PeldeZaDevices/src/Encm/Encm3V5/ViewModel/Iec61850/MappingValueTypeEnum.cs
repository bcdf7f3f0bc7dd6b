namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850
{
    /// <summary>
    /// Internal is 0 and the default; ValueRef is 2.
    /// </summary>
    public enum MappingValueTypeEnum { Internal, Value, ValueRef }
}

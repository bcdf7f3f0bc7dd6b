namespace PeldeZa.Devices.Enmu.ViewModel.Iec61850
{
    /// <summary>
    /// Where the value of a data attribute comes from: the device itself (internal), a fixed
    /// value, or a parameter of a polled device. The values are the positions of the entries in
    /// MappingNode.ListMappingValueType.
    /// </summary>
    public enum ModelAttributeValueType : byte
    {
        INTERNAL = 0,
        VALUE = 1,
        VALUE_REF = 2
    }
}
